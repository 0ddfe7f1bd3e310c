/*
 * Describes a property to read or write on a remote object: its name, an optional index, its type,
 * and whether it is an attached property with an owner type name. As in AutomationMethod, the type
 * is serialized only as a string and resolved lazily, first through Type.GetType and then through
 * ReflectionUtils. IsAutomationPeer classifies the property type the same way
 * ReturnsAutomationPeer classifies a method's return type. Clone copies the attached-property
 * settings and the index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class AutomationProperty
    {
        private string _name;
        /// <summary>
        /// Not serialized; rebuilt from _typeName when the Type is read after deserialization.
        /// </summary>
        private Type _type;
        private int? _index;
        private string _typeName;
        private bool _isAttachedProperty;
        private string _attachedPropertyOwnerTypeName;

        public AutomationProperty(string propertyName, Type propertyType)
        {
            _name = propertyName;
            _type = propertyType;
            // The type must be non-null, because ToString is called on it at once.
            _typeName = _type.ToString();
            _isAttachedProperty = false;
        }

        internal AutomationProperty(string propertyName, Type propertyType, string attachedPropertyOwner)
        {
            _name = propertyName;
            _type = propertyType;
            _typeName = _type.ToString();

            // A null or empty owner name makes a plain property. Any other value marks the
            // property as attached and records the owner.
            if(string.IsNullOrEmpty(attachedPropertyOwner))
            {
                _isAttachedProperty = false;
            }
            else
            {
                _isAttachedProperty = true;
                _attachedPropertyOwnerTypeName = attachedPropertyOwner;
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Type Type
        {
            get 
            {
                // Type.ToString text carries no assembly name, so this finds only types in the
                // calling assembly or the core library before the ReflectionUtils fallback runs.
                if (_type == null)
                    _type = Type.GetType(_typeName);

                if (_type == null)
                    _type = ReflectionUtils.GetType(_typeName);

                return _type; 
            }
            // Keeps TypeName in step with the Type. The value must be non-null, because ToString
            // is called on it.
            set
            {
                _type = value;
                _typeName = _type.ToString();
            }
        }

        [DataMember]
        public int? Index
        {
            get { return _index; }
            set { _index = value; }
        }

        [DataMember]
        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        /// <summary>
        /// Optional in the contract, so a payload without these members still deserializes, leaving
        /// the fields at false and null.
        /// </summary>
        [DataMember(IsRequired=false)]
        public bool IsAttachedProperty
        {
            get { return _isAttachedProperty; }
            set { _isAttachedProperty = value; }
        }

        [DataMember(IsRequired = false)]
        public string AttachedPropertyOwner
        {
            get { return _attachedPropertyOwnerTypeName; }
            set { _attachedPropertyOwnerTypeName = value; }
        }

        /// <summary>
        /// Determines whether the property type is an automation peer.
        /// </summary>
        /// <returns></returns>
        public bool IsAutomationPeer()
        {
            // Enums, other value types and strings are never peers.
            if(Type == null ||  Type.IsEnum || Type.IsValueType ||  Type == typeof(string))
                return false;

            if (typeof(IAutomationPeer).IsAssignableFrom(Type))
                return true;

            // Only List`1 is unwrapped, and only its single type argument is tested.
            if (Type.Name.Equals("List`1", StringComparison.OrdinalIgnoreCase))
            {
                if (typeof(IAutomationPeer).IsAssignableFrom(Type.GetGenericArguments()[0]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public AutomationProperty Clone()
        {
            // Goes through the internal constructor, so a non-empty owner keeps IsAttachedProperty
            // true. Type is read through the getter, so a deserialized instance resolves its type
            // first, and the copy recomputes TypeName from it.
            return new AutomationProperty(_name, Type, _attachedPropertyOwnerTypeName)
            {
                Index = Index
            };
        }
    }
}
