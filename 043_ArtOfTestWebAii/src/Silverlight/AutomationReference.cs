/*
 * Identifies an object in the application by an object name and a reference path, and may carry a
 * chain of properties and the communication proxy used to reach it. A reference built from a
 * FrameworkElement computes its path only when EnsureReferencePath runs, by walking the element's
 * parents up to the root. Equals runs that computation on both sides before comparing. Only the
 * name, path and properties are data members, so FromString must attach the proxy after
 * deserializing, and a reference read this way has no element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    [KnownType(typeof(AutomationProperty))]
    public sealed class AutomationReference
    {
        #region Constructors
        private AutomationReference()
        {
        }

        /// <summary>
        /// Takes the proxy from the element's application, so HostType is TestApp whenever that
        /// proxy is set. The path is not built here; EnsureReferencePath builds it on demand.
        /// </summary>
        public AutomationReference(FrameworkElement fx) : this(fx.Application.ManagedProxy)
        {
            _frameworkElement = fx;
        }
        
        internal FrameworkElement Element
        {
            get { return _frameworkElement; }
        }

        public void EnsureReferencePath()
        {
            // Acts only on element-based references whose path is still null or empty, so a path
            // that was already set is never replaced. It also sets the object name to the
            // visual-tree root marker.
            if (_frameworkElement != null && String.IsNullOrEmpty(_refPath))
            {
              _refPath = BuildRefPath();
              _objectName = GlobalInfo.VISUAL_TREE_ROOT;
            }
        }

        private string BuildRefPath()
        {
            var strings = new List<string>();
            
            // Segments are collected from the element up to the root and then reversed. For
            // example, a Button with sibling index 2 and uid b, whose parent is a root Grid with
            // index 0 and uid g, yields "/Grid:0:g/Button:2:b".
            for(var current = _frameworkElement; current != null; current = current.Parent())
            {
                strings.Add(String.Format("/{0}:{1}:{2}", current.XamlTag, current.AbsoluteSiblingTagIndex, current.Uid));
            }
            return String.Concat(strings.ToArray().Reverse().ToArray());
        }

        public AutomationReference (ICommunicationProxy proxy)
        {
            // Starts with an empty property list, so AppendProperty and IsProperty work without a
            // null check.
            _properties = new List<AutomationProperty>();
            _communicationProxy = proxy;
        }

        public AutomationReference(ICommunicationProxy proxy, string objectName)
            : this(proxy, objectName, String.Empty)
        {
        }

        public AutomationReference(ICommunicationProxy proxy, string objectName, string refPath)
            : this(proxy)
        {
            _objectName = objectName;
            _refPath = refPath;
        }
       
        public AutomationReference Clone()
        {
            // The clone shares the proxy and element, but gets its own property list, because the
            // Properties setter copies the array the getter returns.
            return new AutomationReference()
            {
                _objectName = this.ObjectName,
                _refPath = this._refPath,
                _communicationProxy = this._communicationProxy,
                Properties = this.Properties,
                _frameworkElement = _frameworkElement
            };
        }
        #endregion

        #region Public Properties
        [DataMember]
        public string ObjectName
        {
            get
            {
                return _objectName;
            }
            set
            {
                _objectName = value;
            }

        }

        [DataMember]
        public string Path
        {
            get
            {
                return _refPath;
            }
            set
            {
                _refPath = value;
            }

        }

        public void AppendProperty(AutomationProperty prop)
        {
            // The Properties getter hands back a copy, so this method is the way to add to the
            // live list.
            _properties.Add(prop);
        }

        public override bool Equals(object obj)
        {
            if (obj is AutomationReference)
            {
                AutomationReference that = (AutomationReference)obj;
                // Both references may have their paths computed here, so calling Equals can modify
                // either of them.
                EnsureReferencePath();
                that.EnsureReferencePath();
                // Equality needs names and paths that are both non-null and equal, so two
                // references with null names are never equal.
                if (this.ObjectName != null
                    && that.ObjectName != null
                    && this.ObjectName.Equals(that.ObjectName)
                    && this.Path != null
                    && that.Path != null
                    && this.Path.Equals(that.Path))
                {
                    return true;
                }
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
                {
                    _properties = new List<AutomationProperty>();
                }
                // Returns a new array on each call, so changes to it do not reach the reference.
                return _properties.ToArray();
            }
            set
            {
                // Assigning null keeps the current list; if no list exists yet, the getter later
                // supplies an empty one.
                if (value != null)
                {
                    _properties = new List<AutomationProperty>(value);
                }
            }
        }

        internal bool IsProperty
        {
            get
            {
                // True once any property has been appended or assigned.
                return _properties.Count != 0;
            }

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
                // Any proxy means TestApp. With none the host is SilverlightApp, which makes
                // AutomationObject use its local property bag.
                if (_communicationProxy != null)
                {
                    return AutomationHostType.TestApp;
                }
                else
                {
                    return AutomationHostType.SilverlightApp;
                }
            }
        }
        #endregion

        #region "Internal Methods"
        internal string AsString()
        {
            return ObjectSerializer.Serialize(GetType(), this);
        }

        internal static AutomationReference FromString(ICommunicationProxy proxy, string referenceString)
        {
            AutomationReference reference = ObjectSerializer.Deserialize(typeof(AutomationReference), referenceString) as AutomationReference;

            // Serialization carries only the data members, so the proxy given by the caller is
            // attached here.
            reference.ManagedProxy = proxy;

            return reference;
        }
        internal static AutomationReference FromString(string referenceString)
        {
            AutomationReference reference = ObjectSerializer.Deserialize(typeof(AutomationReference), referenceString) as AutomationReference;

            // The proxy is cleared, so this reference reports HostType SilverlightApp.
            reference.ManagedProxy = null;

            return reference;
        }
        #endregion

        #region "Private Members"
        string _objectName;
        string _refPath;
        List<AutomationProperty> _properties;
        ICommunicationProxy _communicationProxy;
        FrameworkElement _frameworkElement;
        #endregion


    }
}
