// Stand-in for the fingerprint device's SDK: the device is the folder device/<ip>_<port>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace zkemkeeper
{
    public class CZKEM
    {
        string _dir;
        Queue<string> _logs;

        public bool Connect_Net(string ip, int port)
        {
            _dir = "device/" + ip + "_" + port + "/";
            return Directory.Exists(_dir);
        }

        /// <summary>
        /// Empty in this stub, whereas the real SDK closes the connection to the device.
        /// </summary>
        public void Disconnect()
        {
        }

        string[] Lines(string name)
        {
            return File.Exists(_dir + name) ? File.ReadAllLines(_dir + name) : new string[0];
        }

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            if (dwEnrollNumber == "")
                return false;
            File.WriteAllLines(_dir + "users.csv", Lines("users.csv").Where(u => u.Split(',')[0] != dwEnrollNumber)
                .Concat(new[] { dwEnrollNumber + "," + Name }));
            return true;
        }

        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            _logs = new Queue<string>(Lines("logs.csv"));
            return _logs.Count > 0;
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            string[] log = (_logs.Count > 0 ? _logs.Dequeue() : ",2000-01-01,0").Split(',');
            DateTime at = DateTime.Parse(log[1]);
            dwEnrollNumber = log[0];
            // Always 1 in this stub, while the real SDK reports how each punch was verified.
            dwVerifyMode = 1;
            dwInOutMode = int.Parse(log[2]);
            dwYear = at.Year; dwMonth = at.Month; dwDay = at.Day;
            dwHour = at.Hour; dwMinute = at.Minute; dwSecond = at.Second;
            dwWorkCode = 0;
            return log[0] != "";
        }

        public bool ClearGLog(int dwMachineNumber)
        {
            File.WriteAllText(_dir + "logs.csv", "");
            return true;
        }
    }
}
