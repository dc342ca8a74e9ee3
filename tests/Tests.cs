using System;
using System.IO;
using System.Threading;
using FPDLib;
using FPDServer;
using Xunit;

public class Tests : Service1
{
    const string Dev = "device/127.0.0.1_4370/";

    public Tests()
    {
        File.WriteAllText("data/config.ini", "[FPD]\nintervalemp=100\nip=127.0.0.1\nport=4370");
        // The third line has an empty number, which the stub rejects, so only two uploads succeed.
        File.WriteAllText("data/emp.csv", "101,Ann Lee\n102,Bob Stone\n,No Number");
        File.Delete("data/log.txt");
        File.Delete("data/atten.csv");
        Directory.CreateDirectory(Dev);
    }

    [Fact]
    public void StartTickStop()
    {
        OnStart(null);
        Thread.Sleep(2000);
        OnStop();
        // Expects the start line, an employee sync within two seconds, and the stop line, in that
        // order.
        Assert.Matches("(?s)started.*2 employees uploaded.*Stoped", File.ReadAllText("data/log.txt"));
        // With an empty FPD section, no line containing "Upload" may follow the earlier stop line
        // after the restart.
        File.WriteAllText("data/config.ini", "[FPD]");
        OnStart(null);
        Thread.Sleep(500);
        Assert.DoesNotMatch("(?s)Stoped.*Upload", File.ReadAllText("data/log.txt"));
    }

    [Fact]
    public void UploadsNumberedEmployees()
    {
        FPDHandler.SyncEmp();
        Assert.Equal(new[] { "101,Ann Lee", "102,Bob Stone" }, File.ReadAllLines(Dev + "users.csv"));
        Assert.Contains("not uploaded: ,No Number", File.ReadAllText("data/log.txt"));
    }

    [Fact]
    public void DownloadsAndClearsPunches()
    {
        string[] punches = { "101,2026-12-14 08:01:00,0", "102,2026-12-14 08:05:30,1" };
        File.WriteAllLines(Dev + "logs.csv", punches);
        FPDHandler.SyncAtten();
        // SyncAtten rebuilds each punch as number, yyyy-MM-dd HH:mm:ss and in/out mode, so the
        // lines come back unchanged.
        Assert.Equal(punches, File.ReadAllLines("data/atten.csv"));
        Assert.Empty(File.ReadAllText(Dev + "logs.csv"));
    }

    [Fact]
    public void UnreachableDeviceThrows()
    {
        Directory.Delete(Dev, true);
        // With the folder gone Connect_Net fails, and Connect's message carries ip:port.
        Assert.Contains("127.0.0.1:4370", Assert.Throws<Exception>(() => FPDHandler.SyncEmp()).Message);
    }
}
