/*
 * Checks three things: StartProcess returns a program's standard output, KillProcess ends
 * processes by their name, and CPUSpeed reads the current clock speed from the machine that
 * TestMachine.SetUp prepares.
 */
using System;
using System.Diagnostics;
using System.IO;
using GALVEFEN.Scripts.Utilities;
using Xunit;

public class BIOSFunctionsTests
{
    [Fact]
    public void StartProcessReturnsTheStandardOutput()
    {
        Assert.Equal("report ready\n", BIOSFunctions.StartProcess("echo", "report ready"));
    }

    [Fact]
    public void KillProcessEndsTheProcessesOfThatName()
    {
        // A copy of /bin/sleep under a random name gives a process that only this test's name
        // matches.
        string name = "gv" + Guid.NewGuid().ToString("N").Substring(0, 12);
        string program = Path.Combine(Path.GetTempPath(), name);
        File.Copy("/bin/sleep", program);
        try
        {
            using (Process process = Process.Start(program, "60"))
            {
                BIOSFunctions.KillProcess(name);

                // The sleep asks for 60 seconds, so an exit within 10 seconds shows the process
                // was killed.
                Assert.True(process.WaitForExit(10000));
            }
        }
        finally
        {
            File.Delete(program);
        }
    }

    [Fact]
    public void CPUSpeedIsTheCurrentClockSpeedOfCPU0()
    {
        TestMachine.SetUp();

        Assert.Equal(2401, BIOSFunctions.CPUSpeed());
    }
}
