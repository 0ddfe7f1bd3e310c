/*
 * Describes a property by its name and type, kept both as a Type and as a type-name string. Only
 * the name, index, type name and attached-property fields are data members. After deserialization
 * the Type getter rebuilds the Type from its name, trying Type.GetType first and
 * ReflectionUtils.GetType second. A non-empty owner name passed to the internal constructor marks
 * the property as attached. Clone copies the name, type, owner and index into a new instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    [Serializable()]
    public class AutomationProperty
    {
        #region Constructors

        /// <summary>
        /// propertyType must not be null, because its ToString is taken at once to fill TypeName.
        /// </summary>
        public AutomationProperty(String propertyName, Type propertyType)
        {
            _name = propertyName;
            _type = propertyType;
            _typeName = _type.ToString();
            _isAttachedProperty = false;
        }

        internal AutomationProperty(string propertyName, Type propertyType, String attachedPropertyOwner)
        {
            _name = propertyName;
            _type = propertyType;
            _typeName = _type.ToString();

            // A null or empty owner gives a plain property and leaves the owner name null.
            if (String.IsNullOrEmpty(attachedPropertyOwner))
            {
                _isAttachedProperty = false;
            }
            else
            {
                _isAttachedProperty = true;
                _attachedPropertyOwnerTypeName = attachedPropertyOwner;
            }
        }
        #endregion

        #region Public Properties

        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public Type Type
        {
            get
            {
                // After deserialization only _typeName is set. The resolved Type is cached in
                // _type, so the lookups run only until one succeeds.
                if (_type == null)
                {
                    _type = Type.GetType(_typeName);
                }
                if (_type == null)
                {
                    // ReflectionUtils.GetType is the fallback for names that Type.GetType could
                    // not resolve.
                    _type = ReflectionUtils.GetType(_typeName);
                }

                return _type;
            }
            set
            {
                _type = value;
                // Setting the type also rewrites TypeName, which keeps the serialized name in step
                // with the Type.
                _typeName = _type.ToString();
            }
        }

        /// <summary>
        /// Nullable, so a missing index stays distinct from index zero.
        /// </summary>
        [DataMember]
        public int? Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        [DataMember]
        public string TypeName
        {
            get
            {
                return _typeName;
            }
            set
            {
                _typeName = value;
            }
        }

        [DataMember(IsRequired = false)]
        internal bool IsAttachedProperty
        {
            get
            {
                return _isAttachedProperty;
            }
            set
            {
                _isAttachedProperty = value;
            }
        }

        [DataMember(IsRequired = false)]
        internal string AttachedPropertyOwner
        {
            get
            {
                return _attachedPropertyOwnerTypeName;
            }
            set
            {
                _attachedPropertyOwnerTypeName = value;
            }
        }

        #endregion

        #region Public Methods Interface

        /// <summary>
        /// Enums, value types, strings and unresolvable types are rejected first. What remains
        /// counts as a peer if it implements IAutomationPeer, or if it is a one-argument generic
        /// type whose simple name is List`1 and whose argument implements IAutomationPeer. For
        /// example, a List of a peer type gives true, while List&lt;int&gt; is already rejected as
        /// a value type? No: List&lt;int&gt; is a reference type, and it gives false only because
        /// int does not implement IAutomationPeer.
        /// </summary>
        public bool IsAutomationPeer()
        {
            if (Type == null || Type.IsEnum || Type.IsValueType || Type == typeof(string))
            {
                return false;
            }
            // Check if the type itself if an automation peer
            if (typeof(IAutomationPeer).IsAssignableFrom(Type))
            {
                return true;
            }
            // Check if the type is a list of automation peers
            if (Type.Name.Equals("List`1", StringComparison.Ordinal) && typeof(IAutomationPeer).IsAssignableFrom(Type.GetGenericArguments()[0]))
            {
                return true;
            }
            // Otherwise, it is not an issue
            return false;

        }

        public AutomationProperty Clone()
        {
            // The owner name is passed in, so attached status is recomputed from it. Index is
            // copied separately because the constructor does not take it.
            var newProp = new AutomationProperty(_name, this.Type, this._attachedPropertyOwnerTypeName);
            newProp.Index = this.Index;
            return newProp;
        }

        #endregion

        #region Private members
        private String _name;
        private Type _type;
        private String _typeName;
        private int? _index;
        private bool _isAttachedProperty;
        private string _attachedPropertyOwnerTypeName;        
        #endregion
    }
}
