/*
 * Gathers hardware, driver and software details of the local machine and sorts them into named
 * settings groups for the test log. Most values come from MachineSettingsInfo.GetInfo, which runs
 * a WMI query and returns the first non-null property as text, or the sentinels "N/A" when nothing
 * matched and "error" when the query threw. Callers compare these strings to turn lookups into
 * Yes/No flags or to choose a fallback. Driver versions take two steps: a device name is read
 * first, then used as a filter on signed-driver records. Application versions come from an XML
 * build id or a registry value, and otherwise from the uninstall entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Xml.Linq;
using ThinkVantage.Dispatcher.Interop;
using Microsoft.Win32;

namespace Utilities
{
   

    [Serializable]
    class TestIteration
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a fresh iteration always has a readable
        /// description.
        /// </summary>
        string description = string.Empty;

        internal string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Starts as an empty list that callers fill, so Scenarios is never null on a new instance.
        /// </summary>
        internal List<TestScenario> Scenarios = new List<TestScenario>();
    }

    /// <summary>
    /// Holds the shared static query helpers that NetworkDeviceInfo and MediaCardDeviceInfo
    /// inherit, plus the builders of the two settings-group lists.
    /// </summary>
    class MachineSettingsInfo
    {
        /// <summary>
        /// Same query with no WHERE clause, so the first instance of the class that has a non-null
        /// value for the field wins.
        /// </summary>
        protected static string GetInfo(string classKey, string field)
        {
            return GetInfo(classKey, field, new Dictionary<string, string>());
        }

        /// <summary>
        /// Returns the field of the first matching instance as a string, "N/A" when no instance has
        /// a non-null value for it, and "error" when building or running the query throws.
        /// </summary>
        protected static string GetInfo(string classKey, string field, Dictionary<string, string> filters)
        {
            try
            {
                var query = new StringBuilder();
                // For example GetInfo(WMIClass.Win32DiskDrive, "Caption", {MediaType: "Removable
                // Media"}) builds SELECT Caption FROM <class> WHERE MediaType = "Removable Media".
                query.AppendFormat("SELECT {0} FROM {1}", field, classKey);

                // Each filter adds one equality test, joined with AND; with an empty dictionary
                // the query selects every instance.
                if (filters.Count > 0)
                {
                    query.Append(" WHERE ");

                    bool isFirstEntry = true;
                    foreach (KeyValuePair<string, string> entry in filters)
                    {
                        if (!isFirstEntry) query.Append(" AND ");
                       
                        // Backslashes are doubled before quotes are escaped; in the other order
                        // the backslash added before a quote would itself be doubled. A value a"b
                        // becomes a\"b, and C:\x becomes C:\\x; a null value counts as empty text.
                        query.AppendFormat("{0} = \"{1}\"", entry.Key, (entry.Value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\""));
                        
                        isFirstEntry = false;
                    }
                }

                using (var searcher = new ManagementObjectSearcher(Constants.WmiRootPath, query.ToString()))
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    // Instances whose field is null are skipped, and the loop returns on the first
                    // instance left, so any later matches are ignored.
                    foreach (ManagementObject managementObject in collection.Cast<ManagementObject>().Where(managementObject => managementObject.Properties[field].Value != null))
                    {
                        // Array properties are joined with single spaces and then trimmed, so
                        // {"a", "b"} gives "a b".
                        if (managementObject.Properties[field].Value.GetType().ToString() == "System.String[]")
                        {
                            string str = ((String[])managementObject.Properties[field].Value).Aggregate(string.Empty,
                                (current, s) => current + string.Format("{0} ", s));
                            return str.Trim();
                        }

                        return managementObject.Properties[field].Value.ToString();
                    }
                }
                // Reached when no instance survived the null filter, including when the query
                // matched nothing at all.
                return "N/A";
            }
            catch (Exception)
            {
                // Any failure is reported as the text "error" instead of an exception, so the
                // callers building the log never have to catch.
                return "error";
            }
        }

        /// <summary>
        /// Names the first signed driver of the given device class, for example "IMAGE" for the
        /// camera.
        /// </summary>
        protected static string GetInfoByDeviceClass(string deviceClass)
        {
            var filter = new Dictionary<string, string> { { "DeviceClass", deviceClass } };

            return GetInfo(WMIClass.Win32PnPSignedDriver, "DeviceName", filter);
        }

        /// <summary>
        /// Looks up the driver version of the device whose DeviceName equals the given name exactly
        /// within the class; the name is used as given, even when it is a sentinel.
        /// </summary>
        protected static string GetDeviceVersionByDeviceName(string deviceName, string deviceClass)
        {
            var filter = new Dictionary<string, string> { { "DeviceClass", deviceClass }, { "DeviceName", deviceName } };

            return GetInfo(WMIClass.Win32PnPSignedDriver, "DriverVersion", filter);
        }

        /// <summary>
        /// Same as the device-name lookup, but matches FriendlyName, which the storage group needs
        /// because it passes a disk Model string.
        /// </summary>
        protected static string GetDeviceVersionByFriendlyName(string deviceName, string deviceClass)
        {
            var filter = new Dictionary<string, string> { { "DeviceClass", deviceClass }, { "FriendlyName", deviceName } };

            return GetInfo(WMIClass.Win32PnPSignedDriver, "DriverVersion", filter);
        }

        /// <summary>
        /// Walks the uninstall subkeys under HKLM and returns the DisplayVersion of the first entry
        /// whose lowercased DisplayName contains the argument, so the argument must itself be
        /// lowercase to match.
        /// </summary>
        protected static string GetSoftwareVersion(string softwareDisplayName)
        {
            try
            {
                RegistryKey localMachine = Registry.LocalMachine;
                RegistryKey uninstallKey = localMachine.OpenSubKey(Constants.SoftwareInfoRegPath);

                if (uninstallKey != null)
                {
                    foreach (string name in uninstallKey.GetSubKeyNames())
                    {
                        RegistryKey softwareKey = uninstallKey.OpenSubKey(name);
                        if (softwareKey == null) continue;

                        // Entries lacking either value are skipped, since both are read below.
                        if (!softwareKey.GetValueNames().Contains("DisplayName")) continue;
                        if (!softwareKey.GetValueNames().Contains("DisplayVersion")) continue;

                        if (softwareKey.GetValue("DisplayName").ToString().ToLower().Contains(softwareDisplayName))
                            return softwareKey.GetValue("DisplayVersion").ToString();
                    }
                }
                // Also returned when the uninstall key itself cannot be opened.
                return "N/A";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// Reads the id attribute of the root element of the XML file; a missing file or attribute
        /// gives an empty string, which makes the callers try their next source, while a load or
        /// parse failure gives "error", which is non-empty and so stops that fallback.
        /// </summary>
        protected static string GetTVTAppBuildIdFromXml(string filePath)
        {
            try
            {
                if (!File.Exists(filePath)) return string.Empty;

                XElement element = XElement.Load(filePath);
                return element.Attribute("id") == null ? string.Empty : element.Attribute("id").Value;
            }
            catch (Exception)
            {
                return "error";
            }
        }

        #region Methods

        /// <summary>
        /// Formats the first controller's current size as "width x height"; a failed part shows its
        /// sentinel in place of the number.
        /// </summary>
        static string GetPanelResolution()
        {
            return string.Format("{0} x {1}", GetInfo(WMIClass.Win32VideoController, "CurrentHorizontalResolution"),
                GetInfo(WMIClass.Win32VideoController, "CurrentVerticalResolution"));
        }

        /// <summary>
        /// Keeps the row with the largest horizontal resolution and that row's vertical value; a
        /// tie keeps the earlier row. Rows 1024x768, 1920x1080 and 1600x900 give "1920 x 1080".
        /// </summary>
        static string GetMaximumPanelResolution()
        {
            try
            {
                int hResolution = 0;
                string vResolution = string.Empty;

                var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT HorizontalResolution, VerticalResolution FROM CIM_VideoControllerResolution");
                foreach (ManagementObject managementObject in searcher.Get().Cast<ManagementObject>())
                {
                    int res;
                    // An unparsable width leaves res at 0, and the check below then skips the row.
                    int.TryParse(managementObject.Properties["HorizontalResolution"].Value.ToString(), out res);

                    if (hResolution >= res) continue;

                    hResolution = res;
                    vResolution = managementObject.Properties["VerticalResolution"].Value.ToString();
                }

                return string.Format("{0} x {1}", hResolution, vResolution);
            }
            catch (Exception)
            {
                return "error";
            }
        }

        static string GetOsInfo()
        {
            // On NT version 6 and later the architecture and the MUI language list are appended;
            // earlier versions show the service-pack text from CSDVersion.
            if (Environment.OSVersion.Version.Major > 5)
                return string.Format("{0} {1} {2}", GetInfo(WMIClass.Win32OperatingSystem, "Caption"),
                    GetInfo(WMIClass.Win32OperatingSystem, "OSArchitecture"), GetInfo(WMIClass.Win32OperatingSystem, "MUILanguages"));
            
            return string.Format("{0} {1}", GetInfo(WMIClass.Win32OperatingSystem, "Caption"),
               GetInfo(WMIClass.Win32OperatingSystem, "CSDVersion"));
        }

        /// <summary>
        /// Joins the BIOS maker and the SMBIOS version string with a space.
        /// </summary>
        static string GetBiosInfo()
        {
            return string.Format("{0} {1}", GetInfo(WMIClass.Win32Bios, "Manufacturer"), GetInfo(WMIClass.Win32Bios, "SMBIOSBIOSVersion"));
        }

        /// <summary>
        /// TotalPhysicalMemory is in bytes; integer division by 1048576 (1024 x 1024) gives whole
        /// megabytes, so 8589934592 becomes "8192".
        /// </summary>
        static string GetMachineRamCapacityInMegaBytes()
        {
            string machineRamCapacity = GetInfo(WMIClass.Win32ComputerSystem, "TotalPhysicalMemory");

            long memorySize;
            // A sentinel such as "N/A" or "error" fails to parse, leaves memorySize at 0, and is
            // reported as "0".
            long.TryParse(machineRamCapacity, out memorySize);
            return (memorySize / 1048576).ToString();
        }

        /// <summary>
        /// Returns the DriverVersion of the first SYSTEM-class signed driver whose name contains
        /// "chipset" in any letter case.
        /// </summary>
        static string GetChipsetVersion()
        {
            try
            {
                const string wmiQueryString = "SELECT * FROM Win32_PnPSignedDriver WHERE DeviceClass = \"SYSTEM\"";

                var searcher = new ManagementObjectSearcher("root\\CIMV2", wmiQueryString);
                foreach (ManagementObject managementObject in searcher.Get().Cast<ManagementObject>().Where(managementObject => managementObject.Properties["DeviceName"].Value != null && managementObject.Properties["DeviceName"].Value.ToString().ToLower().Contains("chipset")))
                {
                    return managementObject.Properties["DriverVersion"].Value.ToString();
                }
                return "N/A";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// Returns the name of the first USB-class driver whose name contains "USB 3.0", matched
        /// with case, or "N/A"; the result serves both as a presence flag and as the device name
        /// for the version lookup.
        /// </summary>
        static string GetUsb3DeviceName()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT DeviceName FROM Win32_PnPSignedDriver WHERE DeviceClass = \"USB\""))
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    ManagementObject device = collection.Cast<ManagementObject>().FirstOrDefault(managementObject => managementObject.Properties["DeviceName"].Value != null && managementObject.Properties["DeviceName"].Value.ToString().Contains("USB 3.0"));
                    return device == null ? "N/A" : device.Properties["DeviceName"].Value.ToString();
                }
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// Prefers the BuildId value of the application's own registry key and falls back to the
        /// uninstall entries.
        /// </summary>
        static string GetAccessConnectionsVersion()
        {
            string versionInfo = string.Empty;

            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey key = localMachine.OpenSubKey(TVTAppsConfigLocation.AccessConnections);
            if (key != null)
            {
                // Convert.ToString turns a missing value into an empty string, which sends the
                // method to the fallback below.
                versionInfo = Convert.ToString(key.GetValue("BuildId"));
            }

            return string.IsNullOrEmpty(versionInfo) ? GetSoftwareVersion("thinkvantage access connections") : versionInfo;
        }

        /// <summary>
        /// Tries two XML locations in turn, then the uninstall entries.
        /// </summary>
        static string GetPowerManagementVersion()
        {
            string driverVersion = GetTVTAppBuildIdFromXml(TVTAppsConfigLocation.PowerManagement);
            if (string.IsNullOrEmpty(driverVersion)) driverVersion = GetTVTAppBuildIdFromXml(TVTAppsConfigLocation.PowerManagement2);

            return string.IsNullOrEmpty(driverVersion) ? GetSoftwareVersion("thinkpad power management driver") : driverVersion;
        }

        /// <summary>
        /// Uses the XML build id, otherwise the uninstall entry whose name contains "on screen
        /// display".
        /// </summary>
        static string GetHotkeyVersion()
        {
            string driverVersion = GetTVTAppBuildIdFromXml(TVTAppsConfigLocation.HotKey);

            return string.IsNullOrEmpty(driverVersion) ? GetSoftwareVersion("on screen display") : driverVersion;
        }

        static string GetPowerManagerVersion()
        {
            string driverVersion = GetTVTAppBuildIdFromXml(TVTAppsConfigLocation.PowerManager);

            return string.IsNullOrEmpty(driverVersion) ? GetSoftwareVersion("thinkpad power manager") : driverVersion;
        }

        /// <summary>
        /// Has no registry fallback, so a missing file or id gives "N/A".
        /// </summary>
        static string GetPresentationDirectorVersion()
        {
            string driverVersion = GetTVTAppBuildIdFromXml(TVTAppsConfigLocation.PresentationDirector);

            return string.IsNullOrEmpty(driverVersion) ? "N/A" : driverVersion;
        }

        /// <summary>
        /// Reads only the uninstall entries.
        /// </summary>
        static string GetCommunicationsUtilityVersion()
        {
            string driverVersion = GetSoftwareVersion("thinkvantage communications utility");

            return driverVersion;
        }
        #endregion

        #region SystemDetails Logging Methods

        /// <summary>
        /// Builds five groups in a fixed order: Planar, Wireless, drives and memory, peripherals,
        /// then Cage/Storage. The first reads of NetworkDeviceInfo and MediaCardDeviceInfo here run
        /// their cached lookups.
        /// </summary>
        internal static List<TestLogger.SystemDetails.SettingsGroup> GenerateSystemDetails()
        {
            var settingsGrups = new List<TestLogger.SystemDetails.SettingsGroup>();

            var planarInfo = new TestLogger.SystemDetails.SettingsGroup("Planar");
            planarInfo.Settings.Add("CPU", GetInfo(WMIClass.Win32Processor, "Name"));
            planarInfo.Settings.Add("Video", GetInfo(WMIClass.Win32VideoController, "Name"));
            planarInfo.Settings.Add("Current Resolution ", GetPanelResolution());
            planarInfo.Settings.Add("Maximum Resolution", GetMaximumPanelResolution());
            settingsGrups.Add(planarInfo);

            var networkInfo = new TestLogger.SystemDetails.SettingsGroup("Wireless");
            networkInfo.Settings.Add("WLAN", NetworkDeviceInfo.WLAN);
            networkInfo.Settings.Add("WWAN", NetworkDeviceInfo.WWAN);
            networkInfo.Settings.Add("Modem", NetworkDeviceInfo.Modem);
            settingsGrups.Add(networkInfo);

            var driveInfo = new TestLogger.SystemDetails.SettingsGroup("HDD, Memory and ODD");
            driveInfo.Settings.Add("HDD/ SSD", GetInfo(WMIClass.Win32DiskDrive, "Model"));
            driveInfo.Settings.Add("Memory (in MB)", GetMachineRamCapacityInMegaBytes());
            driveInfo.Settings.Add("ODD", GetInfo(WMIClass.Win32CdromDrive, "Name"));
            settingsGrups.Add(driveInfo);

            var peripheralInfo = new TestLogger.SystemDetails.SettingsGroup("Camera/ FPR/ Bluetooth");
            peripheralInfo.Settings.Add("Camera", GetInfoByDeviceClass("IMAGE"));
            peripheralInfo.Settings.Add("FPR", GetInfoByDeviceClass("BIOMETRICDEVICE"));
            peripheralInfo.Settings.Add("Bluetooth", BluetoothDeviceInfo.Name);
            settingsGrups.Add(peripheralInfo);

            var ioInfo = new TestLogger.SystemDetails.SettingsGroup("Cage/ Storage");

            string str = GetInfoByDeviceClass("SMARTCARDREADER");
            // Turns the lookup into a flag: "N/A" becomes "No", "error" stays "error", and any
            // device name becomes "Yes".
            ioInfo.Settings.Add("Smartcard", str == "N/A" ? "No" : str == "error" ? str : "Yes");
            ioInfo.Settings.Add("Media Card", MediaCardDeviceInfo.HasDevice);

            str = GetUsb3DeviceName();
            ioInfo.Settings.Add("USB 3.0", str == "N/A" ? "No" : str == "error" ? str : "Yes");

            str = GetInfo(WMIClass.Win321394Controller, "Name");
            // The same flag rule applied to the first IEEE 1394 controller name.
            ioInfo.Settings.Add("IEEE 1394a", str == "N/A" ? "No" : str == "error" ? str : "Yes");
            settingsGrups.Add(ioInfo);

            return settingsGrups;
        }

        /// <summary>
        /// Builds the driver and software version groups; each device name found in the first step,
        /// whatever its text, becomes the filter for the version query that follows.
        /// </summary>
        internal static List<TestLogger.SystemDetails.SettingsGroup> GenerateSystemConfig()
        {
            var settingsGrups = new List<TestLogger.SystemDetails.SettingsGroup>();

            var systemInfo = new TestLogger.SystemDetails.SettingsGroup("System");
            systemInfo.Settings.Add("OS", GetOsInfo());
            systemInfo.Settings.Add("Name", GetInfo(WMIClass.Win32ComputerSystem, "Name"));
            systemInfo.Settings.Add("BIOS", GetBiosInfo());
            settingsGrups.Add(systemInfo);

            var networkInfo = new TestLogger.SystemDetails.SettingsGroup("Driver Information- Network");
            networkInfo.Settings.Add("Ethernet", NetworkDeviceInfo.LANVersion);
            networkInfo.Settings.Add("WLAN", NetworkDeviceInfo.WLANVersion);
            networkInfo.Settings.Add("WWAN", NetworkDeviceInfo.WWANVersion);
            networkInfo.Settings.Add("Modem", NetworkDeviceInfo.ModemVersion);
            networkInfo.Settings.Add("Bluetooth", BluetoothDeviceInfo.Version);
            settingsGrups.Add(networkInfo);

            // Process Multimedia info
            var multimediaInfo = new TestLogger.SystemDetails.SettingsGroup("Driver Information - Multimedia");

            string deviceName = GetInfo(WMIClass.Win32VideoController, "Name");
            // The display driver is looked up by the first video controller's name in the DISPLAY
            // class.
            string driverVersion = GetDeviceVersionByDeviceName(deviceName, "DISPLAY");
            multimediaInfo.Settings.Add("Video", driverVersion);

            multimediaInfo.Settings.Add("HD Audio", AudioDeviceInfo.HdAudioVersion);
            multimediaInfo.Settings.Add("Audio", AudioDeviceInfo.AudioVersion);

            deviceName = GetInfoByDeviceClass("IMAGE");
            driverVersion = GetDeviceVersionByDeviceName(deviceName, "IMAGE");
            multimediaInfo.Settings.Add("Camera", driverVersion);

            multimediaInfo.Settings.Add("WinDVD", GetSoftwareVersion("windvd"));

            settingsGrups.Add(multimediaInfo);

            // Process storage info
            var storageInfo = new TestLogger.SystemDetails.SettingsGroup("Driver Information - Storage");

            deviceName = GetInfo(WMIClass.Win32DiskDrive, "Model");
            // The first disk's Model is matched against FriendlyName in the DISKDRIVE class.
            driverVersion = GetDeviceVersionByFriendlyName(deviceName, "DISKDRIVE");
            storageInfo.Settings.Add("SATA", driverVersion);

            storageInfo.Settings.Add("Chipset", GetChipsetVersion());

            deviceName = GetInfoByDeviceClass("1394");
            driverVersion = GetDeviceVersionByDeviceName(deviceName, "1394");
            storageInfo.Settings.Add("IEEE1394", driverVersion);

            deviceName = GetUsb3DeviceName();
            // Reuses the USB 3.0 name, so the version is looked up only for that first matching
            // controller.
            driverVersion = GetDeviceVersionByDeviceName(deviceName, "USB");
            storageInfo.Settings.Add("USB 3.0", driverVersion);

            deviceName = GetInfoByDeviceClass("SMARTCARDREADER");
            driverVersion = GetDeviceVersionByDeviceName(deviceName, "SMARTCARDREADER");
            storageInfo.Settings.Add("Smart Card", driverVersion);

            // Reads the version cached by MediaCardDeviceInfo, which GenerateSystemDetails may
            // already have filled.
            storageInfo.Settings.Add("Media Card", MediaCardDeviceInfo.Version);
            settingsGrups.Add(storageInfo);

            // Process TVT appinfo
            var tvtAppInfo = new TestLogger.SystemDetails.SettingsGroup("TVT applications");

            // Each of these values falls back from an XML or registry build id to the uninstall
            // entries, except Presentation Director, which has no fallback, and Communications
            // Utility, which reads only the uninstall entries.
            tvtAppInfo.Settings.Add("Access Connection", GetAccessConnectionsVersion());
            tvtAppInfo.Settings.Add("Hotkey", GetHotkeyVersion());
            tvtAppInfo.Settings.Add("Communications Utility", GetCommunicationsUtilityVersion());
            tvtAppInfo.Settings.Add("Power Manager", GetPowerManagerVersion());
            tvtAppInfo.Settings.Add("Power Management", GetPowerManagementVersion());
            tvtAppInfo.Settings.Add("Presentation Director", GetPresentationDirectorVersion());

            settingsGrups.Add(tvtAppInfo);

            return settingsGrups;
        }
        #endregion

    }
}
