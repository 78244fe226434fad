/*
 * Reads the system details and configuration that MachineSettingsInfo builds on the machine
 * TestMachine.SetUp prepares. Each set of groups is flattened into one map from setting name to
 * value, and the tests check each name they expect. Names must match exactly as the library writes
 * them, including odd spacing. The expected values include the placeholders N/A, No and error as
 * well as real data.
 */
using System.Collections.Generic;
using System.Linq;
using TestLogger;
using Utilities;
using Xunit;

public class MachineSettingsInfoTests
{
    public MachineSettingsInfoTests()
    {
        // xUnit creates a new instance for every test, so the machine is set up again before each
        // one.
        TestMachine.SetUp();
    }

    private static Dictionary<string, string> Flatten(List<SystemDetails.SettingsGroup> groups)
    {
        // Flattening requires every setting name to be unique across the groups, because
        // ToDictionary throws on a duplicate key. The group a setting came from is not checked.
        return groups.SelectMany(group => group.Settings).ToDictionary(setting => setting.Key, setting => setting.Value);
    }

    [Fact]
    public void SystemDetailsComeFromTheRepository()
    {
        var details = Flatten(MachineSettingsInfo.GenerateSystemDetails());

        Assert.Equal("Test CPU @ 2.40GHz", details["CPU"]);
        Assert.Equal("Test Graphics", details["Video"]);
        // The name carries a trailing space; a lookup without it would throw KeyNotFoundException.
        Assert.Equal("1366 x 768", details["Current Resolution "]);
        Assert.Equal("1920 x 1080", details["Maximum Resolution"]);
        Assert.Equal("Test WiFi", details["WLAN"]);
        Assert.Equal("N/A", details["WWAN"]);
        Assert.Equal("N/A", details["Modem"]);
        // The space after the slash is part of the name.
        Assert.Equal("Test SSD", details["HDD/ SSD"]);
        Assert.Equal("4096", details["Memory (in MB)"]);
        Assert.Equal("error", details["ODD"]);
        Assert.Equal("Test Camera", details["Camera"]);
        Assert.Equal("N/A", details["FPR"]);
        Assert.Equal("Test Bluetooth", details["Bluetooth"]);
        Assert.Equal("No", details["Smartcard"]);
        Assert.Equal("Yes", details["Media Card"]);
        Assert.Equal("Yes", details["USB 3.0"]);
        Assert.Equal("No", details["IEEE 1394a"]);
    }

    [Fact]
    public void SystemConfigComesFromTheRepositoryTheRegistryAndTheTVTFiles()
    {
        // Configuration and details are flattened separately, so a name such as WLAN or Video can
        // appear in both without clashing.
        var config = Flatten(MachineSettingsInfo.GenerateSystemConfig());

        Assert.Equal("Test OS 64-bit en-US ja-JP", config["OS"]);
        Assert.Equal("NB-UNDER-TEST", config["Name"]);
        Assert.Equal("LENOVO 8DET99WW", config["BIOS"]);
        Assert.Equal("11.1", config["Ethernet"]);
        Assert.Equal("15.2", config["WLAN"]);
        Assert.Equal("N/A", config["WWAN"]);
        Assert.Equal("6.5", config["Bluetooth"]);
        Assert.Equal("8.15", config["Video"]);
        Assert.Equal("6.0.1", config["HD Audio"]);
        Assert.Equal("6.14.0", config["Audio"]);
        Assert.Equal("5.8", config["Camera"]);
        Assert.Equal("10.0.5", config["WinDVD"]);
        Assert.Equal("6.1.7600", config["SATA"]);
        Assert.Equal("9.2", config["Chipset"]);
        Assert.Equal("2.1", config["USB 3.0"]);
        Assert.Equal("N/A", config["Smart Card"]);
        Assert.Equal("6.1.7601", config["Media Card"]);
        Assert.Equal("5.95", config["Access Connection"]);
        Assert.Equal("8.63.10", config["Hotkey"]);
        Assert.Equal("3.0.42", config["Communications Utility"]);
        Assert.Equal("6.1.2", config["Power Manager"]);
        Assert.Equal("1.67.2", config["Power Management"]);
        Assert.Equal("N/A", config["Presentation Director"]);
    }
}
