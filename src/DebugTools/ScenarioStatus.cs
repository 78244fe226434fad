/// <summary>
/// ScenarioStatus, the result of a test scenario.
/// </summary>
internal enum ScenarioStatus
{
    Pass,
    Fail
}
