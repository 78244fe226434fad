using System.Collections.Generic;

namespace TestLogger
{
    /// <summary>
    /// System details of the machine under test, in groups of settings
    /// </summary>
    internal static class SystemDetails
    {
        /// <summary>
        /// A named group of settings, shown as a key and a value column in the report
        /// </summary>
        internal class SettingsGroup
        {
            #region Constructor

            /// <summary>
            /// Initialize the SettingsGroup
            /// </summary>
            /// <param name="name">Name of the group</param>
            internal SettingsGroup(string name)
            {
                Name = name;
                Settings = new Dictionary<string, string>();
            }

            #endregion

            #region Public properties

            /// <summary>
            /// Name of the group
            /// </summary>
            internal string Name { get; private set; }

            /// <summary>
            /// Settings of the group, in the order they were added
            /// </summary>
            internal Dictionary<string, string> Settings { get; private set; }

            #endregion

            #region Public methods

            /// <summary>
            /// Gets the header cell of the group, spanning its key and value columns
            /// </summary>
            /// <param name="color">Color of the group</param>
            /// <returns>Header cell html</returns>
            internal string GetHeaderHtml(string color)
            {
                return string.Format("<td colspan='2' class='{0}_header'>{1}</td>", color, Name);
            }

            #endregion
        }
    }
}
