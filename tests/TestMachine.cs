/*
 * Builds a fake machine on disk and in the registry for the tests to read. The static constructor
 * writes the WMI repository XML into a fresh temporary folder and points WMI_REPOSITORY,
 * ProgramFiles and MONO_REGISTRY_PATH at that folder. It then writes two TVT configuration files
 * and four registry keys. SetUp has an empty body, so calling it only triggers the static
 * constructor, which the runtime runs once per application domain however often SetUp is called.
 */
using System;
using System.IO;
using Microsoft.Win32;
using ThinkVantage.Dispatcher.Interop;

/// <summary>
/// The machine that the tests describe: a WMI repository, Mono's machine registry and the TVT
/// configuration files, all in a temporary folder, set up once for the whole test run.
/// </summary>
internal static class TestMachine
{
    /// <summary>
    /// Holds one element per WMI class, each with Instance children that carry values as attributes
    /// or as child elements with a Type attribute. Win32_POTSModem and Win32_1394Controller have no
    /// instances. The two processors differ in clock speed and core count. MEDIA, NET, USB and
    /// SYSTEM each list more than one driver. The SSD driver is named through FriendlyName rather
    /// than DeviceName.
    /// </summary>
    private const string Repository = @"<Repository>
  <Win32_Processor><Instance DeviceID='CPU0' Name='Test CPU @ 2.40GHz'><CurrentClockSpeed Type='UInt32'>2401</CurrentClockSpeed><NumberOfCores Type='UInt32'>4</NumberOfCores></Instance>
    <Instance DeviceID='CPU1' Name='Test CPU @ 2.40GHz'><CurrentClockSpeed Type='UInt32'>1200</CurrentClockSpeed><NumberOfCores Type='UInt32'>2</NumberOfCores></Instance></Win32_Processor>
  <Win32_ComputerSystem><Instance Name='NB-UNDER-TEST'><NumberOfProcessors Type='UInt32'>2</NumberOfProcessors><TotalPhysicalMemory Type='UInt64'>4294967296</TotalPhysicalMemory></Instance></Win32_ComputerSystem>
  <Win32_VideoController><Instance Name='Test Graphics'><CurrentHorizontalResolution Type='UInt32'>1366</CurrentHorizontalResolution><CurrentVerticalResolution Type='UInt32'>768</CurrentVerticalResolution></Instance></Win32_VideoController>
  <CIM_VideoControllerResolution>
    <Instance><HorizontalResolution Type='UInt32'>1024</HorizontalResolution><VerticalResolution Type='UInt32'>768</VerticalResolution></Instance>
    <Instance><HorizontalResolution Type='UInt32'>1920</HorizontalResolution><VerticalResolution Type='UInt32'>1080</VerticalResolution></Instance>
    <Instance><HorizontalResolution Type='UInt32'>1366</HorizontalResolution><VerticalResolution Type='UInt32'>768</VerticalResolution></Instance>
  </CIM_VideoControllerResolution>
  <Win32_NetworkAdapter>
    <Instance Name='Test Ethernet' NetConnectionID='Local Area Connection' AdapterType='Ethernet 802.3' />
    <Instance Name='Test WiFi' NetConnectionID='ワイヤレス ネットワーク接続' AdapterType='Ethernet 802.3' />
  </Win32_NetworkAdapter>
  <Win32_POTSModem />
  <Win32_DiskDrive><Instance Caption='Test SSD' Model='Test SSD' MediaType='Fixed hard disk media' /><Instance Caption='Test Card Reader' MediaType='Removable Media' /></Win32_DiskDrive>
  <Win32_1394Controller />
  <Win32_OperatingSystem><Instance Caption='Test OS' OSArchitecture='64-bit' CSDVersion='SP1'><MUILanguages Type='String[]'><Value>en-US</Value><Value>ja-JP</Value></MUILanguages></Instance></Win32_OperatingSystem>
  <Win32_BIOS><Instance Manufacturer='LENOVO' SMBIOSBIOSVersion='8DET99WW' /></Win32_BIOS>
  <Win32_PnPSignedDriver>
    <Instance DeviceClass='MEDIA' DeviceName='Test HD Audio' DriverVersion='6.0.1' />
    <Instance DeviceClass='MEDIA' DeviceName='Bluetooth HD Audio' DriverVersion='9.9.9' />
    <Instance DeviceClass='MEDIA' DeviceName='Test Display Audio' DriverVersion='6.14.0' />
    <Instance DeviceClass='NET' DeviceName='Test Ethernet' DriverVersion='11.1' />
    <Instance DeviceClass='NET' DeviceName='Test WiFi' DriverVersion='15.2' />
    <Instance DeviceClass='IMAGE' DeviceName='Test Camera' DriverVersion='5.8' />
    <Instance DeviceClass='BLUETOOTH' DeviceName='Test Bluetooth' DriverVersion='6.5' />
    <Instance DeviceClass='USB' DeviceName='Test USB 2.0 Host' DriverVersion='6.1' />
    <Instance DeviceClass='USB' DeviceName='Test USB 3.0 Host' DriverVersion='2.1' />
    <Instance DeviceClass='SYSTEM' DeviceName='PCI bus' DriverVersion='6.1' />
    <Instance DeviceClass='SYSTEM' DeviceName='Test Chipset SMBus' DriverVersion='9.2' />
    <Instance DeviceClass='DISPLAY' DeviceName='Test Graphics' DriverVersion='8.15' />
    <Instance DeviceClass='DISKDRIVE' FriendlyName='Test SSD' DriverVersion='6.1.7600' />
    <Instance DeviceClass='WPD' DeviceName='Test Card Reader' DriverVersion='6.1.7601' />
  </Win32_PnPSignedDriver>
</Repository>";

    /// <summary>
    /// Sets the machine up, once for the whole run: the environment variables it sets hold for every test
    /// </summary>
    internal static void SetUp() { }

    static TestMachine()
    {
        // A new GUID for each run keeps this folder apart from any folders left behind by earlier
        // runs.
        string folder = Path.Combine(Path.GetTempPath(), "galvefen-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "wmi.xml"), Repository);
        // The environment variables are set before anything is written, because the registry
        // writes below go through Mono's registry, whose location MONO_REGISTRY_PATH sets.
        Environment.SetEnvironmentVariable("WMI_REPOSITORY", Path.Combine(folder, "wmi.xml"));
        Environment.SetEnvironmentVariable("ProgramFiles", folder);
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));

        // Each call writes one configuration file at the path TVTAppsConfigLocation gives,
        // creating its folder first.
        WriteXml(TVTAppsConfigLocation.HotKey, "<HotKey id='8.63.10' />");
        WriteXml(TVTAppsConfigLocation.PowerManagement2, "<Driver id='1.67.2' />");
        // Each call adds a subkey under Constants.SoftwareInfoRegPath that holds a DisplayName and
        // a DisplayVersion.
        AddSoftware("WinDVD", "Corel WinDVD", "10.0.5");
        AddSoftware("TVTCU", "ThinkVantage Communications Utility", "3.0.42");
        AddSoftware("PWMUI", "ThinkPad Power Manager", "6.1.2");
        // CreateSubKey opens the key if it exists and otherwise creates it along with any missing
        // parents; the using block closes it.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TVTAppsConfigLocation.AccessConnections))
            key.SetValue("BuildId", "5.95");
    }

    /// <summary>
    /// Creates the parent folder first, because File.WriteAllText does not create directories; an
    /// existing file at the path is overwritten.
    /// </summary>
    private static void WriteXml(string path, string xml)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, xml);
    }

    /// <summary>
    /// Because CreateSubKey also opens an existing key, calling this twice with the same key keeps
    /// one entry and overwrites both of its values.
    /// </summary>
    private static void AddSoftware(string key, string displayName, string displayVersion)
    {
        using (RegistryKey entry = Registry.LocalMachine.CreateSubKey(Constants.SoftwareInfoRegPath + @"\" + key))
        {
            entry.SetValue("DisplayName", displayName);
            entry.SetValue("DisplayVersion", displayVersion);
        }
    }
}
