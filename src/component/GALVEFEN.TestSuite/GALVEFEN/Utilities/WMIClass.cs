/*
 * Holds each WMI class name as a const string. Being const, each value is copied into calling code
 * at compile time, so a changed value reaches callers only once they are rebuilt.
 */
namespace Utilities
{
    /// <summary>
    /// Names of the WMI classes that the machine settings are read from
    /// </summary>
    static class WMIClass
    {
        internal const string Win32DiskDrive = "Win32_DiskDrive";
        /// <summary>
        /// WMI matches class names case-insensitively, so the casing of these values does not
        /// affect lookups.
        /// </summary>
        internal const string Win32PotsModem = "Win32_POTSModem";
        internal const string Win32NetworkAdapter = "Win32_NetworkAdapter";
        internal const string Win32PnPSignedDriver = "Win32_PnPSignedDriver";
        internal const string Win32VideoController = "Win32_VideoController";
        internal const string Win32OperatingSystem = "Win32_OperatingSystem";
        internal const string Win32Bios = "Win32_BIOS";
        internal const string Win32ComputerSystem = "Win32_ComputerSystem";
        internal const string Win32Processor = "Win32_Processor";
        internal const string Win32CdromDrive = "Win32_CDROMDrive";
        internal const string Win321394Controller = "Win32_1394Controller";
    }
}
