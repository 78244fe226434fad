// Stand-in for System.Management (WMI), a Windows service that these machines lack; Mono's own
// System.Management throws NotImplementedException. It answers the WQL queries and object paths
// that the library writes from a repository file of instances, named by the WMI_REPOSITORY
// environment variable: under its root one element per class, holding one Instance element per
// instance. An Instance's attributes are its String properties; its child elements are properties
// of the .NET type that their Type attribute names (String when absent), and an array type such
// as String[] holds its items as Value elements.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    /// <summary>
    /// The WMI repository file that the stand-in answers from
    /// </summary>
    internal static class Repository
    {
        #region Private variables

        private const string Condition = @"(?<name>\w+)\s*=\s*(?:""(?<value>(?:\\.|[^""\\])*)""|'(?<value>(?:\\.|[^'\\])*)')";

        private static readonly Regex _query = new Regex(@"^\s*SELECT\s+(?<fields>\*|\w+(?:\s*,\s*\w+)*)\s+FROM\s+(?<class>\w+)(?:\s+WHERE\s+" +
            Condition + @"(?:\s+AND\s+" + Condition + @")*)?\s*$", RegexOptions.IgnoreCase);

        private static readonly Regex _path = new Regex(@"^(?<class>\w+)\." + Condition + @"(?:\s*,\s*" + Condition + @")*$");

        #endregion

        #region Internal methods

        /// <summary>
        /// Evaluates a WQL query
        /// </summary>
        /// <param name="query">SELECT query with an optional WHERE of conditions joined by AND</param>
        /// <returns>The matching instances, with the selected properties</returns>
        internal static List<ManagementObject> Select(string query)
        {
            Match match = _query.Match(query);
            if (!match.Success) throw new ArgumentException("Invalid query: " + query);

            string fields = match.Groups["fields"].Value;
            return Find(match).Select(instance => new ManagementObject(fields == "*" ? instance :
                fields.Split(',').Select(field => field.Trim()).ToDictionary(field => field, field => Value(instance, field), StringComparer.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// Gets the instance that an object path such as Win32_Processor.DeviceID='CPU0' names
        /// </summary>
        /// <param name="path">Object path</param>
        /// <returns>Properties of the instance</returns>
        internal static Dictionary<string, object> Get(string path)
        {
            Match match = _path.Match(path);
            if (!match.Success) throw new ArgumentException("Invalid object path: " + path);

            Dictionary<string, object> instance = Find(match).FirstOrDefault();
            if (instance == null) throw new InvalidOperationException("Not found: " + path);
            return instance;
        }

        #endregion

        #region Private methods

        private static IEnumerable<Dictionary<string, object>> Find(Match match)
        {
            string file = Environment.GetEnvironmentVariable("WMI_REPOSITORY");
            if (string.IsNullOrEmpty(file)) throw new InvalidOperationException("WMI_REPOSITORY names no repository file");

            string className = match.Groups["class"].Value;
            XElement[] classes = XDocument.Load(file).Root.Elements().Where(element => string.Equals(element.Name.LocalName, className, StringComparison.OrdinalIgnoreCase)).ToArray();
            if (classes.Length == 0) throw new InvalidOperationException("Invalid class: " + className);

            CaptureCollection names = match.Groups["name"].Captures;
            CaptureCollection values = match.Groups["value"].Captures;
            return classes.Elements("Instance")
                .Select(Properties)
                .Where(instance => Enumerable.Range(0, names.Count).All(i => string.Equals(Convert.ToString(Value(instance, names[i].Value), CultureInfo.InvariantCulture),
                    Regex.Replace(values[i].Value, @"\\(.)", "$1"), StringComparison.OrdinalIgnoreCase)));
        }

        private static object Value(Dictionary<string, object> instance, string name)
        {
            object value;
            return instance.TryGetValue(name, out value) ? value : null;
        }

        private static Dictionary<string, object> Properties(XElement instance)
        {
            var properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (XAttribute attribute in instance.Attributes())
                properties[attribute.Name.LocalName] = attribute.Value;
            foreach (XElement property in instance.Elements())
                properties[property.Name.LocalName] = Parse(property);
            return properties;
        }

        private static object Parse(XElement property)
        {
            string type = (string)property.Attribute("Type") ?? "String";
            Type elementType = Type.GetType("System." + type.Replace("[]", string.Empty), true);
            if (!type.EndsWith("[]"))
                return Convert.ChangeType(property.Value, elementType, CultureInfo.InvariantCulture);

            object[] items = property.Elements("Value").Select(item => Convert.ChangeType(item.Value, elementType, CultureInfo.InvariantCulture)).ToArray();
            Array array = Array.CreateInstance(elementType, items.Length);
            Array.Copy(items, array, items.Length);
            return array;
        }

        #endregion
    }
}
