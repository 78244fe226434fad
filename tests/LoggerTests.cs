/*
 * Builds a report with one iteration holding a passing and a failing scenario, writes it to a
 * temporary file and reads it back. It checks for a system details row, a configuration row, the
 * summary counts and ratio, the headings with each scenario's log, and the JSON of the iterations.
 */
using System;
using System.Globalization;
using System.IO;
using TestLogger;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void TheReportHoldsTheSystemTablesTheSummaryTheLogsAndTheJson()
    {
        TestMachine.SetUp();
        // The invariant culture fixes the ratio text: 1 pass out of 2 scenarios is written as 50.0
        // %.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A GUID file name keeps this report apart from any other file in the temporary folder.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
        var logger = new Logger();
        logger.StartIteration("Nightly");
        logger.StartScenario("Boot");
        logger.Log("booted in 12 s");
        logger.EndScenario(true);
        logger.StartScenario("Resume");
        logger.Log("no resume");
        logger.EndScenario(false);

        logger.WriteReport(path);

        string report = File.ReadAllText(path);
        File.Delete(path);
        Assert.Contains("<td class='yellow_content bold'>CPU</td><td class='yellow_content'>Test CPU @ 2.40GHz</td>", report);
        Assert.Contains("<td class='blue_content bold'>WinDVD</td><td class='blue_content'>10.0.5</td>", report);
        Assert.Contains("<tr><td>Scenarios</td><td>2</td></tr><tr><td>Passed</td><td>1</td></tr><tr><td>Failed</td><td>1</td></tr><tr><td>Pass ratio</td><td>50.0 %</td></tr>", report);
        // Each log is the first line of its scenario, so both get the evenline class.
        Assert.Contains("<h2>Nightly</h2><h3>Boot: Pass</h3><div class='evenline'>booted in 12 s</div><h3>Resume: Fail</h3><div class='evenline'>no resume</div>", report);
        Assert.Contains("var iterations = [{\"description\":\"Nightly\",\"scenarios\":[{\"description\":\"Boot\",\"status\":\"Pass\",\"logs\":[\"booted in 12 s\"]}," +
            "{\"description\":\"Resume\",\"status\":\"Fail\",\"logs\":[\"no resume\"]}]}];", report);
    }
}
