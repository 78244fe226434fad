/*
 * Reports whether a removable-media disk drive is present and its driver version: the first
 * Removable Media disk caption is read through WMI, then matched to a WPD driver, each cached in
 * static fields.
 */
using System.Collections.Generic;

namespace Utilities
{
    class MediaCardDeviceInfo : MachineSettingsInfo
    {
        private static string _name;
        private static string _version;

        internal static string HasDevice
        {
            get
            {
                Initialize();
                return _name == "N/A" ? "No" : _name == "error" ? _name : "Yes";
            }
        }

        internal static string Version
        {
            get
            {
                Initialize();
                return _version;
            }
        }

        private static void Initialize()
        {
            // A non-empty result, "N/A" and "error" included, is kept, so each query runs once.
            if (string.IsNullOrEmpty(_name))
                _name = GetInfo(WMIClass.Win32DiskDrive, "Caption", new Dictionary<string, string> { { "MediaType", "Removable Media" } });

            if (string.IsNullOrEmpty(_version))
                _version = _name == "N/A" ? "N/A" : GetDeviceVersionByDeviceName(_name, "WPD");
        }
    }
}
