// Part of the System.Management stand-in: see Repository.cs.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Runs a WQL query against the repository
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString) : this(@"root\CIMV2", queryString) { }

        /// <summary>
        /// The scope is ignored here; System.Management queries the namespace it names.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Repository.Select(_query));
        }

        public void Dispose() { }
    }

    /// <summary>
    /// The instances that a query gives
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose() { }
    }

    /// <summary>
    /// A WMI instance and its properties
    /// </summary>
    public class ManagementBaseObject
    {
        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            Properties = new PropertyDataCollection(properties);
        }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }
    }

    /// <summary>
    /// A WMI instance, from a query or from its object path
    /// </summary>
    public class ManagementObject : ManagementBaseObject, IDisposable
    {
        internal ManagementObject(Dictionary<string, object> properties) : base(properties) { }

        public ManagementObject(string path) : base(Repository.Get(path)) { }

        public void Dispose() { }
    }

    /// <summary>
    /// The properties of an instance; a property it lacks has a null Value
    /// </summary>
    public class PropertyDataCollection
    {
        private readonly Dictionary<string, object> _properties;

        internal PropertyDataCollection(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        public PropertyData this[string propertyName]
        {
            // A missing property gives a null Value here, unlike System.Management, which throws
            // ManagementException.
            get
            {
                object value;
                _properties.TryGetValue(propertyName, out value);
                return new PropertyData(value);
            }
        }
    }

    /// <summary>
    /// A property's value
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
