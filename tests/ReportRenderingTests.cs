/*
 * Checks the report helpers directly, without setting up a machine. It covers settings groups laid
 * out side by side in one table, log lines with alternating classes, iterations nested into JSON
 * with escaped text, and the summary's counts and pass ratio across several iterations.
 */
using System.Collections.Generic;
using System.Globalization;
using TestLogger;
using Utilities;
using Xunit;

public class ReportRenderingTests
{
    [Fact]
    public void SettingsGroupsOfUnequalLengthFillTheShorterWithBlankCells()
    {
        var planar = new SystemDetails.SettingsGroup("Planar");
        planar.Settings.Add("CPU", "i5");
        planar.Settings.Add("Video", "HD 3000");
        var wireless = new SystemDetails.SettingsGroup("Wireless");
        wireless.Settings.Add("WLAN", "6205");

        // The first group gets the yellow classes and the second the green ones, and key cells add
        // bold. The table has as many rows as the longest group, here 2. The shorter group's
        // missing row is filled with &nbsp; in both of its cells.
        Assert.Equal("<table border='0' cellpadding='0' cellspacing='0' class='Table_Text'>" +
            "<tr><td colspan='2' class='yellow_header'>Planar</td><td colspan='2' class='green_header'>Wireless</td></tr>" +
            "<tr><td class='yellow_content bold'>CPU</td><td class='yellow_content'>i5</td><td class='green_content bold'>WLAN</td><td class='green_content'>6205</td></tr>" +
            "<tr><td class='yellow_content bold'>Video</td><td class='yellow_content'>HD 3000</td><td class='green_content bold'>&nbsp;</td><td class='green_content'>&nbsp;</td></tr>" +
            "</table>", new List<SystemDetails.SettingsGroup> { planar, wireless }.ToHtml());
    }

    [Fact]
    public void LogsAlternateEvenAndOddLines()
    {
        var logs = new List<TestLog> { new TestLog { Log = "first" }, new TestLog { Log = "second" }, new TestLog { Log = "third" } };

        // Classes alternate starting with evenline, so the first and third lines are even and the
        // second is odd.
        Assert.Equal("<div class='evenline'>first</div><div class='oddline'>second</div><div class='evenline'>third</div>", logs.ToHtml());
    }

    [Fact]
    public void IterationsBecomeJsonWithTheirScenariosAndLogs()
    {
        var iteration = new TestIteration { Description = "Iteration 1" };
        var boot = new TestScenario { Description = "Boot", Status = ScenarioStatus.Pass };
        boot.Logs.Add(new TestLog { Log = "started" });
        boot.Logs.Add(new TestLog { Log = "done" });
        boot.Logs.Add(new TestLog { Log = @"it's ""C:\temp"" [a,]" });
        iteration.Scenarios.Add(boot);
        iteration.Scenarios.Add(new TestScenario { Description = "Sleep", Status = ScenarioStatus.Fail });

        Assert.Equal(@"[{""description"":""Iteration 1"",""scenarios"":[{""description"":""Boot"",""status"":""Pass"",""logs"":[""started"",""done"",""it's \""C:\\temp\"" [a,\u005d""]}," +
            @"{""description"":""Sleep"",""status"":""Fail"",""logs"":[]}]},{""description"":""Empty"",""scenarios"":[]}]",
            new List<TestIteration> { iteration, new TestIteration { Description = "Empty" } }.ToJson());
    }

    [Fact]
    public void SummaryCountsScenariosOfEveryIteration()
    {
        // The invariant culture makes the decimal separator a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var first = new TestIteration();
        first.Scenarios.Add(new TestScenario { Status = ScenarioStatus.Pass });
        first.Scenarios.Add(new TestScenario { Status = ScenarioStatus.Fail });
        var second = new TestIteration();
        second.Scenarios.Add(new TestScenario { Status = ScenarioStatus.Pass });

        var summary = new ResultsSummary(new[] { first, second });

        // The counts are summed over both iterations: 2 + 1 scenarios, 1 + 1 passes and 1 failure.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { summary.TotalScenario, summary.TotalPass, summary.TotalFail });
        // 2 passes out of 3 is 66.666… percent, rounded to one decimal place.
        Assert.Equal("66.7 %", summary.PassRatio);
    }
}
