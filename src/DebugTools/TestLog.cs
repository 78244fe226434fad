using System;

/// <summary>
/// TestLog, one line of a test scenario's log.
/// </summary>
[Serializable]
internal class TestLog
{
    /// <summary>
    /// Log, the text of the line.
    /// </summary>
    internal string Log { get; set; }
}
