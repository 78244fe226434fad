// Stand-in for ThinkVantage.Dispatcher.Interop, ThinkVantage's own library, which cannot be had here.
// It holds only what SystemDetails.cs reads: the WMI namespace, the registry key of installed software,
// and where the ThinkVantage (TVT) applications keep their configuration. The XML files are looked for
// under the folder that the ProgramFiles environment variable names, as on Windows.
using System;
using System.IO;

namespace ThinkVantage.Dispatcher.Interop
{
    /// <summary>
    /// Paths that the TVT applications share
    /// </summary>
    internal static class Constants
    {
        internal const string WmiRootPath = @"root\CIMV2";
        internal const string SoftwareInfoRegPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
    }

    /// <summary>
    /// Where each TVT application keeps its configuration
    /// </summary>
    internal static class TVTAppsConfigLocation
    {
        internal const string AccessConnections = @"SOFTWARE\Lenovo\Access Connections";

        internal static string PowerManagement { get { return InProgramFiles("ThinkPad", "Utilities", "PWMDriver.xml"); } }
        internal static string PowerManagement2 { get { return InProgramFiles("Lenovo", "Power Management Driver", "PWMDriver.xml"); } }
        internal static string HotKey { get { return InProgramFiles("Lenovo", "HOTKEY", "HotKey.xml"); } }
        internal static string PowerManager { get { return InProgramFiles("ThinkPad", "Utilities", "PWMUI.xml"); } }
        internal static string PresentationDirector { get { return InProgramFiles("ThinkPad", "Utilities", "PresentationDirector.xml"); } }

        private static string InProgramFiles(params string[] parts)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles") ?? string.Empty, Path.Combine(parts));
        }
    }
}
