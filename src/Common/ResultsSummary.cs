using System.Collections.Generic;
using Utilities;

/// <summary>
/// Store summary of the test
/// </summary>
internal class ResultsSummary
{
    #region Public properties

    /// <summary>
    /// Total scenario executed 
    /// </summary>
    internal int TotalScenario { get; set; }

    /// <summary>
    /// Total pass scenario
    /// </summary>
    internal int TotalPass { get; set; }
    /// <summary>
    /// Total fail scenario
    /// </summary>
    internal int TotalFail { get; set; }
    /// <summary>
    /// Total warnings in scenarios
    /// </summary>
    internal int TotalWarnings { get; set; }
    /// <summary>
    /// Gets the pass rate
    /// </summary>
    internal string PassRatio { get { return (TotalScenario == 0 ? 0f : (float)TotalPass / (float)TotalScenario).ToString("P1"); } }

    #endregion

    #region Constructor

    /// <summary>
    /// Initialize the ResultsSummary
    /// </summary>
    /// <param name="items">Iteration list</param>
    public ResultsSummary(IEnumerable<TestIteration> items)
    {
        TotalScenario = 0;
        TotalPass = 0;
        TotalFail = 0;
        TotalWarnings = 0;
        foreach (TestIteration item in items)
        {
            foreach (TestScenario sc in item.Scenarios)
            {
                // Statuses other than Pass and Fail count only toward TotalScenario, so TotalPass
                // plus TotalFail can be less than it. TotalWarnings stays 0 here.
                TotalScenario++;
                if (sc.Status == ScenarioStatus.Pass)
                    TotalPass++;
                else if (sc.Status == ScenarioStatus.Fail)
                    TotalFail++;
            }
        }
    }

    #endregion
}
