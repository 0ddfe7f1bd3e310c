/*
 * Abstract base for automation peers. Property reads and writes go to a remote test application
 * through the reference's communication proxy when one is attached, and otherwise to a local
 * property dictionary. Method calls work only through the proxy. The HostType of the reference
 * makes the choice. A peer built without a reference works locally, because the Reference getter
 * then creates an empty reference with no proxy. Derived classes name their real runtime type
 * through GetRealType, and the conversion and JSON methods delegate to ObjectConverter and
 * ObjectSerializer using the type argument T.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    [KnownType(typeof(AutomationProperty))]
    [KnownType(typeof(AutomationReference))]
    public abstract class AutomationObject<T> : IAutomationPeer, IPeerConverter
    {
        private AutomationReference _reference;
        private Dictionary<string, object> _propertyBag;

        public AutomationObject()
        {
        }

        public AutomationObject(AutomationReference reference)
            : this()
        {
            AssignReference(reference);
        }

        /// <summary>
        /// Locally the value is keyed by property Name only; Index and TypeName play no part in the
        /// lookup.
        /// </summary>
        public virtual object GetProperty(AutomationProperty property)
        {
            // TestApp means a proxy is attached; see AutomationReference.HostType.
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
                return Reference.ManagedProxy.GetProperty(property, this);
            else
            {
                // A missing local entry is filled with a new default instance of the property
                // type, or null for reference types without a parameterless constructor.
                if (PropertyBag.ContainsKey(property.Name) == false)
                    PropertyBag[property.Name] = (property.Type.IsValueType || property.Type.GetConstructor(Type.EmptyTypes) != null)
                        ? Activator.CreateInstance(property.Type) : null;

                // For example, an int property first reads 0 and a string property reads null.
                // That stored value is returned on later reads until SetProperty replaces it.
                return PropertyBag[property.Name];
            }
        }

        /// <summary>
        /// Only ExecuteSilverlightCommandException and its subclasses, such as
        /// NoSuchPropertyException, become defaultValue; any other exception still propagates.
        /// </summary>
        public virtual object GetProperty(AutomationProperty property, object defaultValue)
        {
            try
            {
                return GetProperty(property);
            }
            catch (ExecuteSilverlightCommandException)
            {
                return defaultValue;
            }
        }

        public virtual void SetProperty(AutomationProperty property, object value)
        {
            // Local writes add or overwrite the entry by name, with no check against
            // property.Type.
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
                Reference.ManagedProxy.SetProperty(property, this, value);
            else
                PropertyBag[property.Name] = value;
        }

        public virtual object InvokeMethod(AutomationMethod method, params object[] parameters)
        {
            object returnObject = null;
            if (Reference != null && Reference.HostType == AutomationHostType.TestApp)
            {
                // A shallow copy of the arguments is stored on the given AutomationMethod, which
                // is changed and then sent with the call.
                method.Parameters = (object[])parameters.Clone();
                returnObject = Reference.ManagedProxy.InvokeMethod(method, this);
            }
            else
            {
                throw new NotImplementedException();
            }

            return returnObject;
        }

        public virtual object InvokeMethod(string methodName, params object[] parameters)
        {
            // The return type is always object, so ReturnsAutomationPeer is false for such calls:
            // object is not a value type, not string, not a peer and not List`1.
            return InvokeMethod(new AutomationMethod(methodName, typeof(object)), parameters);
        }

        #region Serialization methods
        public virtual string Serialize()
        {
            // The serializer is built for T rather than the runtime type. Each subclass shown
            // passes itself as T, as in ItemCollection : AutomationObject<ItemCollection>.
            return ObjectSerializer.Serialize(typeof(T), this);
        }

        public virtual object Deserialize(string jsonString)
        {
            return ObjectSerializer.Deserialize(typeof(T), jsonString);
        }
        #endregion Serialization methods

        public AutomationReference Reference
        {
            get
            {
                // Creates a reference with no proxy on first read, which makes HostType
                // SilverlightApp and routes property access to PropertyBag.
                if (_reference == null)
                    _reference = new AutomationReference(null);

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
                    _propertyBag = new Dictionary<string, object>();

                return _propertyBag;
            }
            set
            {
                _propertyBag = value;
            }
        }

        /// <summary>
        /// Called by the reference-taking constructor. A null reference stored here is replaced by
        /// a proxy-less one when Reference is next read.
        /// </summary>
        public virtual void AssignReference(AutomationReference reference)
        {
            _reference = reference;
        }

        public virtual object ToRealObject()
        {
            // Builds a new real object of the type named by GetRealType and copies values from
            // this peer into it.
            return ObjectConverter.ToReal(this, GetRealType());
        }

        public virtual void FromRealObject(object o)
        {
            ObjectConverter.FromReal(o, this);
        }

        public abstract string GetRealType();
    }
}
