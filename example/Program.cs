/*
 * Runs either the processor speed window on its own, when the only argument is --cpu-form, or a
 * short report. The report has one iteration with scenarios for the clock speed, the secondary
 * display's mode and the output of the hostname program, plus a download when a URL follows the
 * report path. Every scenario goes through Run. Run must come after StartIteration, because the
 * logger always adds to its last iteration and scenario. The exit code is 0 when the report is
 * written or the form closes, and 2 when no report path is given.
 */
using System;
using System.IO;
using GALVEFEN.Scripts.Utilities;
using TestLogger;

/// <summary>
/// Example test script: runs a few scenarios through the library and writes their report
/// </summary>
internal static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for the window that --cpu-form opens.
    /// </summary>
    [STAThread]
    private static int Main(string[] args)
    {
        // This check comes before the usage check, so a lone --cpu-form is never taken as a report
        // path.
        if (args.Length == 1 && args[0] == "--cpu-form")
        {
            BIOSFunctions.ShowCPUSpeedForm();
            return 0;
        }
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Example.exe REPORT.html [URL] | --cpu-form");
            return 2;
        }

        var logger = new Logger();
        logger.StartIteration("Example iteration");
        Run(logger, "CPU speed", () => string.Format("Current clock speed: {0} MHz", BIOSFunctions.CPUSpeed()));
        Run(logger, "Secondary display", () => string.Format("{0} x {1}, {2} bits per pixel, {3} Hz, rotated {4} degrees",
            SecondaryDisplay.ScreenWidth, SecondaryDisplay.ScreenHeight, SecondaryDisplay.BitsPerPixel, SecondaryDisplay.RefreshRate, SecondaryDisplay.Rotation));
        Run(logger, "Start process", () => "hostname: " + BIOSFunctions.StartProcess("hostname", string.Empty).Trim());
        // A second argument adds the download scenario; any arguments after it are ignored.
        if (args.Length > 1)
            Run(logger, "Download", () =>
            {
                HttpClient client = HttpClient.CreateHttpClient();
                string localPath = Path.GetTempFileName();
                long length = client.Download(args[1], localPath);
                // The temporary file is deleted before the length check, so a download that
                // returns 0 still removes it.
                File.Delete(localPath);
                // A zero length is turned into an exception so that Run marks the scenario as
                // failed.
                if (length == 0) throw new InvalidOperationException("The download of " + args[1] + " failed");
                return string.Format("{0} bytes in {1}, {2}%", length, client.DownloadElapsed, client.DownloadPercentage);
            });

        logger.WriteReport(args[0]);
        Console.WriteLine("Report written to " + args[0]);
        return 0;
    }

    /// <summary>
    /// Runs a scenario and logs what it returns: it passes unless it throws
    /// </summary>
    private static void Run(Logger logger, string description, Func<string> scenario)
    {
        logger.StartScenario(description);
        try
        {
            // If the scenario throws, nothing it returns is logged: the exception message becomes
            // the scenario's only line. Each branch ends with EndScenario, so every scenario gets
            // a status.
            logger.Log(scenario());
            logger.EndScenario(true);
        }
        catch (Exception e)
        {
            logger.Log(e.Message);
            logger.EndScenario(false);
        }
    }
}
