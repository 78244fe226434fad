using System;
using System.Collections.Generic;

/// <summary>
/// TestScenario, Contains the status,description and logs of the test.
/// </summary>
[Serializable]
internal class TestScenario
{
    /// <summary>
    /// Description, describes about the test.
    /// </summary>
    internal string Description { get; set; }
    /// <summary>
    /// Status shows test is completely succedded or failed.
    /// </summary>
    internal ScenarioStatus Status;
    /// <summary>
    /// Logs stores the test logs.
    /// </summary>
    internal List<TestLog> Logs = new List<TestLog>();
}
