/*
 * Copies data between local CSV files and a fingerprint device, using the ip and port keys of the
 * FPD section in the INI file that Service1.INI reads. Connect opens the device and throws with
 * the address if that fails. SyncEmp sends every line of emp.csv to the device as a user, and
 * SyncAtten appends each punch stored on the device to atten.csv and then clears the device's log.
 * Both write a count through MC and disconnect at the end.
 */
using System;
using System.IO;
using FPDServer;
using zkemkeeper;

namespace FPDLib
{
    public static class FPDHandler
    {
        static CZKEM Connect()
        {
            string ip = Service1.INI.Read("FPD", "ip");
            // A missing port key makes Read return an empty string, and int.Parse then throws a
            // FormatException before any connection is tried.
            int port = int.Parse(Service1.INI.Read("FPD", "port"));
            CZKEM device = new CZKEM();
            if (!device.Connect_Net(ip, port))
                throw new Exception("Unable to connect to FPD " + ip + ":" + port);
            return device;
        }

        public static void SyncEmp()
        {
            CZKEM device = Connect();
            int count = 0;
            foreach (string line in File.ReadAllLines(@"data/emp.csv"))
            {
                // The limit of 2 keeps commas inside the name, so "101,Lee, Ann" gives "101" and
                // "Lee, Ann". A line with no comma gives one element, and emp[1] then throws.
                string[] emp = line.Split(new[] { ',' }, 2);
                if (device.SSR_SetUserInfo(1, emp[0], emp[1], "", 0, true))
                    count++;
                else
                    MC.writetxt("Employee not uploaded: " + line);
            }
            MC.writetxt(count + " employees uploaded");
            device.Disconnect();
        }

        public static void SyncAtten()
        {
            CZKEM device = Connect();
            int workCode = 0, count = 0;
            // This call loads the device log and must come before the loop. Its result is ignored,
            // so an empty log just means the loop never runs.
            device.ReadGeneralLogData(1);
            while (device.SSR_GetGeneralLogData(1, out string enroll, out int verifyMode, out int inOutMode,
                out int year, out int month, out int day, out int hour, out int minute, out int second, ref workCode))
            {
                File.AppendAllText(@"data/atten.csv", string.Format("{0},{1:D4}-{2:D2}-{3:D2} {4:D2}:{5:D2}:{6:D2},{7}",
                    enroll, year, month, day, hour, minute, second, inOutMode) + Environment.NewLine);
                count++;
            }
            // The log is cleared only after every punch has been appended, and never when nothing
            // was read.
            if (count > 0)
                device.ClearGLog(1);
            MC.writetxt(count + " punches downloaded");
            device.Disconnect();
        }
    }
}
