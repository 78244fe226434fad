/*
 * Looks up audio driver versions through WMI once and caches them in two static strings for the
 * rest of the process. Both properties call Initialize before returning, so whichever is read
 * first runs the query and later reads reuse the cached values.
 */
using System;
using System.Linq;
using System.Management;
using Utilities;

/// <summary>
/// Audio device info class
/// </summary>
internal class AudioDeviceInfo : MachineSettingsInfo
{
    #region Private variables

    /// <summary>
    /// Both stay null until the first query. Afterwards they hold a driver version, "N/A" when
    /// nothing matched, or empty after a failure.
    /// </summary>
    private static string _hdAudioVersion;
    private static string _audioVersion;

    #endregion

    #region Public properties

    /// <summary>
    /// Gets HD audio version
    /// </summary>
    /// <returns>HD audio version</returns>
    internal static string HdAudioVersion
    {
        get
        {
            Initialize();
            return _hdAudioVersion;
        }
    }

    /// <summary>
    /// Gets audio version
    /// </summary>
    /// <returns>Audio version</returns>
    internal static string AudioVersion
    {
        get
        {
            Initialize();
            return _audioVersion;
        }
    }

    #endregion
    
    #region Private functions

    /// <summary>
    /// Initialize the audio device info
    /// </summary>
    private static void Initialize()
    {
        try
        {
            // Returns early once either value is non-empty, and the "N/A" fallback makes that true
            // after any successful query. After a failure both are empty, so the next read queries
            // again.
            if(!string.IsNullOrEmpty(_hdAudioVersion) ||
                !string.IsNullOrEmpty(_audioVersion))
                return;
            using (ManagementObjectSearcher mySearcher = new ManagementObjectSearcher(@"root\CIMV2", 
                @"SELECT DeviceName, DriverVersion FROM Win32_PnPSignedDriver WHERE DeviceClass = ""MEDIA"""))
            using (ManagementObjectCollection collection = mySearcher.Get())
            {
                // Keeps MEDIA-class signed drivers whose name contains "Audio" but not
                // "Bluetooth". A name containing "HD" fills the HD slot and any other name fills
                // the plain one; if several match, the last one enumerated wins.
                foreach (ManagementObject managementObject in
                    collection.Cast<ManagementBaseObject>().Where(managementObject => managementObject.Properties["DeviceName"].Value != null).
                        Where(managementObject => managementObject.Properties["DeviceName"].Value.ToString().Contains("Audio")).
                        Where(managementObject => !managementObject.Properties["DeviceName"].Value.ToString().Contains("Bluetooth")))
                {
                    if (managementObject.Properties["DeviceName"].Value.ToString().Contains("HD"))
                        _hdAudioVersion = managementObject.Properties["DriverVersion"].Value.ToString();
                    else
                        _audioVersion = managementObject.Properties["DriverVersion"].Value.ToString();
                }
            }

            if (string.IsNullOrEmpty(_hdAudioVersion))
                _hdAudioVersion = "N/A";
            if (string.IsNullOrEmpty(_audioVersion))
                _audioVersion = "N/A";
        }
        catch (Exception)
        {
            _hdAudioVersion = string.Empty;
            _audioVersion = string.Empty;
        }
    }

    #endregion
}
