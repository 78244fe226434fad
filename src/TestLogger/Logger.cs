using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Utilities;

namespace TestLogger
{
    /// <summary>
    /// Logger, the start of a test script's report: its iterations, their scenarios and logs, written as one HTML file
    /// </summary>
    public class Logger
    {
        #region Private variables

        private const string Style = "<style>td{padding:2px 6px}.bold{font-weight:bold}.evenline{background:#eee}" +
            ".yellow_header{background:#ec0}.yellow_content{background:#ffd}.green_header{background:#6b6}.green_content{background:#dfd}" +
            ".blue_header{background:#69d}.blue_content{background:#def}.purple_header{background:#a7c}.purple_content{background:#edf}" +
            ".red_header{background:#d66}.red_content{background:#fdd}</style>";

        private readonly List<TestIteration> _iterations = new List<TestIteration>();

        #endregion

        #region Public methods

        /// <summary>
        /// Starts a test iteration
        /// </summary>
        /// <param name="description">Description of the iteration</param>
        public void StartIteration(string description)
        {
            _iterations.Add(new TestIteration { Description = description });
        }

        /// <summary>
        /// Starts a scenario in the current iteration
        /// </summary>
        /// <param name="description">Description of the scenario</param>
        public void StartScenario(string description)
        {
            _iterations.Last().Scenarios.Add(new TestScenario { Description = description });
        }

        /// <summary>
        /// Adds a line to the current scenario's log
        /// </summary>
        /// <param name="line">Log line</param>
        public void Log(string line)
        {
            _iterations.Last().Scenarios.Last().Logs.Add(new TestLog { Log = line });
        }

        /// <summary>
        /// Ends the current scenario
        /// </summary>
        /// <param name="passed">Whether the scenario passed</param>
        public void EndScenario(bool passed)
        {
            _iterations.Last().Scenarios.Last().Status = passed ? ScenarioStatus.Pass : ScenarioStatus.Fail;
        }

        /// <summary>
        /// Writes the report: system details and configuration, the summary, each iteration's scenarios and their logs
        /// </summary>
        /// <param name="path">Path of the HTML file</param>
        public void WriteReport(string path)
        {
            var summary = new ResultsSummary(_iterations);
            var html = new StringBuilder("<html><head><title>Test report</title>" + Style + "</head><body>");
            html.AppendFormat("<h2>System Details</h2>{0}", MachineSettingsInfo.GenerateSystemDetails().ToHtml());
            html.AppendFormat("<h2>System Configuration</h2>{0}", MachineSettingsInfo.GenerateSystemConfig().ToHtml());
            html.AppendFormat("<h2>Summary</h2><table class='Table_Text'><tr><td>Scenarios</td><td>{0}</td></tr><tr><td>Passed</td><td>{1}</td></tr>" +
                "<tr><td>Failed</td><td>{2}</td></tr><tr><td>Pass ratio</td><td>{3}</td></tr></table>", summary.TotalScenario, summary.TotalPass, summary.TotalFail, summary.PassRatio);
            foreach (TestIteration iteration in _iterations)
            {
                html.AppendFormat("<h2>{0}</h2>", iteration.Description);
                foreach (TestScenario scenario in iteration.Scenarios)
                    html.AppendFormat("<h3>{0}: {1}</h3>{2}", scenario.Description, scenario.Status, scenario.Logs.ToHtml());
            }
            html.AppendFormat("<script>var iterations = {0};</script></body></html>", _iterations.ToJson());
            File.WriteAllText(path, html.ToString());
        }

        #endregion
    }
}
