/*
 * Exposes the Bluetooth device's name and version, cached in static fields. Each getter first
 * calls Initialize, which fills whichever field is still null or empty, so an empty result is
 * looked up again on the next access.
 */
namespace Utilities
{
    class BluetoothDeviceInfo : MachineSettingsInfo
    {
        private static string _name;
        private static string _version;

        internal static string Name
        {
            get
            {
                Initialize();
                return _name;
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
            if (string.IsNullOrEmpty(_name))
                _name = GetInfoByDeviceClass("BLUETOOTH");

            if (string.IsNullOrEmpty(_version))
                _version = _name == "N/A" ? "N/A" : GetDeviceVersionByDeviceName(_name, "BLUETOOTH");
        }
    }
}
