/*
 * Identifies an object in the application under test by object name and reference path, plus a
 * chain of AutomationProperty steps. It also carries the communication proxy used to reach that
 * object. Only the name, path and properties are data members; FromString attaches the proxy after
 * deserialization. The presence of the proxy alone decides HostType, which AutomationObject uses
 * to choose between remote calls and its local property bag. Equality compares only the name and
 * the path, ignoring the properties and the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    [KnownType(typeof(AutomationProperty))]
    public sealed class AutomationReference
    {
        private string _objectName;
        private string _refPath;
        private List<AutomationProperty> _properties;
        /// <summary>
        /// Not serialized; null means the reference is handled locally with the SilverlightApp host
        /// type.
        /// </summary>
        private ICommunicationProxy _communicationProxy;

        /// <summary>
        /// Used by Clone. It leaves _properties null until the Properties setter in Clone's
        /// initializer fills it.
        /// </summary>
        private AutomationReference()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomationReference"/> class.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        /// <param name="objectName">Name of the object.</param>
        public AutomationReference(ICommunicationProxy proxy, string objectName)
            : this(proxy, objectName, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomationReference"/> class.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        public AutomationReference(ICommunicationProxy proxy)
        {
            // This constructor leaves the name and path null, so under Equals such a reference
            // matches nothing, not even itself.
            _properties = new List<AutomationProperty>();
            _communicationProxy = proxy;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomationReference"/> class.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="refPath">The ref path.</param>
        public AutomationReference(ICommunicationProxy proxy, string objectName, string refPath)
            : this(proxy)
        {
            _objectName = objectName;
            _refPath = refPath;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public AutomationReference Clone()
        {
            // Properties is read as a new array and copied into a fresh list, so the clone's chain
            // can grow without changing the original. The AutomationProperty objects and the proxy
            // are shared.
            AutomationReference newRef = new AutomationReference()
            {
                _objectName = this.ObjectName,
                _refPath = _refPath,
                _communicationProxy = _communicationProxy,
                Properties = this.Properties
            };

            return newRef;
        }

        [DataMember]
        public string ObjectName
        {
            get { return _objectName; }
            set { _objectName = value; }
        }

        [DataMember]
        public string Path
        {
            get { return _refPath; }
            set { _refPath = value; }
        }

        public void AppendProperty(AutomationProperty prop)
        {
            // Appends one step to the chain; IsProperty becomes true once any step exists.
            _properties.Add(prop);
        }

        public override bool Equals(object obj)
        {
            if (obj is AutomationReference)
            {
                AutomationReference objRef = (AutomationReference)obj;
                // Both names and both paths must be non-null and equal, compared ordinally. For
                // example, name "btn" with path "" equals another "btn" with path "", but two
                // references with null paths never match.
                if (this.ObjectName != null &&
                    objRef.ObjectName != null &&
                    this.ObjectName.Equals(objRef.ObjectName) &&
                    this.Path != null &&
                    objRef.Path != null &&
                    this.Path.Equals(objRef.Path))
                    return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [DataMember]
        public AutomationProperty[] Properties
        {
            get 
            {
                if (_properties == null)
                    _properties = new List<AutomationProperty>();

                // Returns a copy, so changes to the returned array never reach the reference;
                // AppendProperty extends the chain.
                return _properties.ToArray(); 
            }
            set
            {
                // A null assignment is ignored and the current list is kept.
                if (value != null)
                {
                    _properties = new List<AutomationProperty>(value);
                }
            }
        }

        internal bool IsProperty
        {
            // True once at least one property step has been added.
            get { return _properties.Count > 0; }
        }

        internal ICommunicationProxy ManagedProxy
        {
            get { return _communicationProxy; }
            set { _communicationProxy = value; }
        }

        internal AutomationHostType HostType
        {
            get
            {
                // Only the proxy decides: any attached proxy means TestApp.
                if (_communicationProxy != null)
                    return AutomationHostType.TestApp;
                else
                    return AutomationHostType.SilverlightApp;
            }
        }

        internal string AsString()
        {
            // The class is sealed, so the runtime type used here is always AutomationReference.
            return ObjectSerializer.Serialize(this.GetType(), this);
        }

        /// <summary>
        /// The JSON never carries the proxy, so the given one is attached after deserializing.
        /// </summary>
        internal static AutomationReference FromString(ICommunicationProxy proxy, string referenceString)
        {
            AutomationReference r = ObjectSerializer.Deserialize(typeof(AutomationReference), referenceString) as AutomationReference;
            r.ManagedProxy = proxy;
            return r;
        }

        /// <summary>
        /// Clears the proxy, so HostType reports SilverlightApp for the result.
        /// </summary>
        internal static AutomationReference FromString(string referenceString)
        {
            AutomationReference r = ObjectSerializer.Deserialize(typeof(AutomationReference), referenceString) as AutomationReference;
            r.ManagedProxy = null;
            return r;
        }
    }
}
