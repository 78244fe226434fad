using System;
using System.Collections.Generic;
namespace Utilities
{
    /// <summary>
    /// This class provides networkdevice information class that extends computerinformation class.
    /// </summary>
    class NetworkDeviceInfo : MachineSettingsInfo
    {
        private static string _wwanName;
        private static string _wlanName;
        private static string _lanName;
        private static string _modemName;

        private static string _wwanVersion;
        private static string _wlanVersion;
        private static string _lanVersion;
        private static string _modemVersion;

        internal static string WWAN
        {
            get
            {
                Initialize();
                return _wwanName;
            }
        }

        internal static string WLAN
        {
            get
            {
                Initialize();
                return _wlanName;
            }
        }

        internal static string Modem
        {
            get
            {
                Initialize();
                return _modemName;
            }
        }

        internal static string WWANVersion
        {
            get
            {
                Initialize();
                return _wwanVersion;
            }
        }

        internal static string WLANVersion
        {
            get
            {
                Initialize();
                return _wlanVersion;
            }
        }

        internal static string LANVersion
        {
            get
            {
                Initialize();
                return _lanVersion;
            }
        }

        internal static string ModemVersion
        {
            get
            {
                Initialize();
                return _modemVersion;
            }
        }

        private static void Initialize()
        {
            if (String.IsNullOrEmpty(_wwanName)) _wwanName = GetWWANName();
            if (String.IsNullOrEmpty(_wlanName)) _wlanName = GetWLANName();
            if (String.IsNullOrEmpty(_lanName)) _lanName = GetLANName();
            if (String.IsNullOrEmpty(_modemName)) _modemName = GetInfo(WMIClass.Win32PotsModem, "Name");

            if (String.IsNullOrEmpty(_wwanVersion)) _wwanVersion = GetDeviceVersionByDeviceName(_wwanName, "NET");
            if (String.IsNullOrEmpty(_wlanVersion)) _wlanVersion = GetDeviceVersionByDeviceName(_wlanName, "NET");
            if (String.IsNullOrEmpty(_lanVersion)) _lanVersion = GetDeviceVersionByDeviceName(_lanName, "NET");
            if (String.IsNullOrEmpty(_modemVersion)) _modemVersion = GetDeviceVersionByDeviceName(_modemName, "MODEM");
        }

        /// <summary>
        /// The actual name of the adapter used to connect to wireless WAN. Values does not contain the caption of the adapter, eg. "Adapter :" 
        /// </summary>
        private static string GetWWANName()
        {
            string name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> {{"AdapterType", "Wireless"}});

            if (name == "N/A" || name == "error") name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> { { "NetConnectionID", "ローカル エリア接続 2" } });

            return name;
        }

        /// <summary>
        /// The actual name of the adapter used to connect to wireless WLAN. Values does not contain the caption of the adapter, eg. "Adapter :" 
        /// </summary>
        private static string GetWLANName()
        {
            string name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> { { "NetConnectionID", "Wireless Network Connection" } });

            if (name == "N/A" || name == "error") name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> { { "NetConnectionID", "ワイヤレス ネットワーク接続" } });
            
            return name;
        }

        /// <summary>
        /// The actual name of the adapter used to connect to wired LAN. Values does not contain the caption of the adapter, eg. "Adapter :" 
        /// </summary>
        private static string GetLANName()
        {
            string name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> { { "NetConnectionID", "Local Area Connection" } });

            if (name == "N/A" || name == "error") name = GetInfo(WMIClass.Win32NetworkAdapter, "Name", new Dictionary<string, string> { { "NetConnectionID", "ローカル エリア接続" } });
            
            return name;
        }
    }
}
