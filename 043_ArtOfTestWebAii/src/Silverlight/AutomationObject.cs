/*
 * Base for automation peers that act in one of two ways, chosen on each call from
 * Reference.HostType. When the reference has a proxy, property reads, writes and method calls go
 * through it. Without one, property values live in a local dictionary keyed by property name, and
 * method calls are refused. Reference and PropertyBag are created lazily, so a peer built with the
 * parameterless constructor starts with a proxy-less reference and an empty bag. Serialization
 * uses the type argument T, and conversion to and from the real object uses the name from
 * GetRealType.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;


namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public abstract class AutomationObject<T> : IAutomationPeer, IPeerConverter
    {
        #region Constructors
        public AutomationObject()
        {

        }
        public AutomationObject(AutomationReference reference)
            : this()
        {
            AssignReference(reference);
        }
        #endregion

        #region Public Methods Interface        
        public abstract string GetRealType();
               
        /// <summary>
        /// With a proxy the value is fetched from the test app; otherwise it comes from the local
        /// property bag.
        /// </summary>
        public virtual object GetProperty(AutomationProperty property)
        {
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
            {
                return Reference.ManagedProxy.GetProperty(property, this);
            }
            else
            {
                // The key is created on the first local read, so later reads return that same
                // stored default until SetProperty replaces it.
                if (!this.PropertyBag.ContainsKey(property.Name))
                {
                    // A missing local property is filled with a default instance of its type, or
                    // null for reference types with no parameterless constructor, such as string.
                    this.PropertyBag[property.Name] = (property.Type.IsValueType || property.Type.GetConstructor(Type.EmptyTypes) != null)
                        ? Activator.CreateInstance(property.Type, null) : null;
                }

                return this.PropertyBag[property.Name];
            }
        }

        public virtual object GetProperty(AutomationProperty property, object defaultValue)
        {
            // Only ExecuteSilverlightCommandException and its subclasses, such as
            // NoSuchPropertyException, are turned into defaultValue; any other exception
            // propagates.
            try
            {
                return this.GetProperty(property);
            }
            catch (ExecuteSilverlightCommandException)
            {
                return defaultValue;
            }
        }

        public virtual void SetProperty(AutomationProperty property, object value)
        {
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
            {
                Reference.ManagedProxy.SetProperty(property, this, value);
            }
            else
            {
                this.PropertyBag[property.Name] = value;
            }
        }

        public virtual object InvokeMethod(AutomationMethod method, params object[] parameters)
        {
            object result = null;
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
            {
                // A shallow copy of the arguments is stored on the method object before the call.
                // Changing the caller's array afterwards does not alter what was sent.
                method.Parameters = (object[])parameters.Clone();
                result = Reference.ManagedProxy.InvokeMethod(method, this);
            }
            else
            {
                // Method calls need a proxy, so a peer whose reference has none cannot run them.
                throw new NotSupportedException();
            }


            return result;
        }

        public virtual object InvokeMethod(string methodName, params object[] parameters)
        {
            // With object as the return type, ReturnsAutomationPeer on this method yields false.
            return InvokeMethod(new AutomationMethod(methodName, typeof(object)), parameters);
        }

        public virtual string Serialize()
        {
            return ObjectSerializer.Serialize(typeof(T), this);
        }

        public virtual object Deserialize(string jsonString)
        {
            return ObjectSerializer.Deserialize(typeof(T), jsonString);
        }

        #endregion

        #region Public Properties

        public AutomationReference Reference
        {
            get
            {
                if (_reference == null)
                {
                    // A reference with a null proxy reports HostType SilverlightApp, so a fresh
                    // peer reads and writes its local property bag.
                    _reference = new AutomationReference((ICommunicationProxy)null);
                }

                return _reference;
            }
            set
            {
                _reference = value;
            }
        }

        public Dictionary<string, object> PropertyBag
        {
            get
            {
                if (_propertyBag == null)
                {
                    _propertyBag = new Dictionary<string, object>();
                }
                return _propertyBag;
            }
            set
            {
                _propertyBag = value;
            }
        }
        #endregion

        #region Private Members
        private Dictionary<string, object> _propertyBag;
        private AutomationReference _reference;
        #endregion

        #region IAutomationPeer Implementation

        public virtual void AssignReference(AutomationReference reference)
        {
            // Only the reference is replaced. Values stored in PropertyBag stay there, but they
            // are no longer read once the new reference has a proxy.
            _reference = reference;
        }

        #endregion

        #region IPeerConverter

        public virtual object ToRealObject()
        {
            return ObjectConverter.ToReal(this, GetRealType());
        }

        public virtual void FromRealObject(object o)
        {
            ObjectConverter.FromReal(o, this);
        }

        #endregion

    }
}
