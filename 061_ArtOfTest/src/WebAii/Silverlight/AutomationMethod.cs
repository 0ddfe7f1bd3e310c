/*
 * Describes a method to call on a remote object as a data contract: its name, its argument values
 * and its return type. The Type itself is not a data member, so only its string form travels; the
 * constructor and the ReturnType setter keep that string in step, and the ReturnType getter
 * rebuilds the Type from it on first read after deserialization. ReturnsAutomationPeer uses the
 * resolved type to tell whether a call yields a peer or a list of peers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract]
    public class AutomationMethod
    {
        private string _name;
        /// <summary>
        /// Not serialized; rebuilt lazily from _returnTypeString by the ReturnType getter.
        /// </summary>
        private Type _returnType;
        /// <summary>
        /// The Type.ToString form of the return type, e.g. "System.Object"; null when there is no
        /// return type.
        /// </summary>
        private string _returnTypeString;
        private object[] _params;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomationMethod" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="returnType">Type of the return.</param>
        public AutomationMethod(string name, Type returnType)
        {
            _name = name;
            _returnType = returnType;

            // Only the string is a data member, so setting it here is what lets the return type
            // survive a JSON round trip.
            if (returnType == null)
                _returnTypeString = null;
            else
                _returnTypeString = _returnType.ToString();
        }

        /// <summary>
        /// Determines whether the method returns an automation peer.
        /// </summary>
        /// <returns></returns>
        public bool ReturnsAutomationPeer()
        {
            // Checked first so strings and value types are never treated as peers; a method that
            // returns nothing (no ReturnType) returns no peer.
            if(ReturnType == null || ReturnType.IsEnum || ReturnType.IsValueType ||  ReturnType == typeof(string))
                return false;

            // Any type implementing IAutomationPeer counts as a peer result.
            if (typeof(IAutomationPeer).IsAssignableFrom(ReturnType))
                return true;

            // Only a generic whose simple name is List`1 is checked, ignoring case, and its single
            // type argument decides. List<SomePeer> therefore counts, while arrays or other
            // collections of peers do not.
            if (ReturnType.Name.Equals("List`1", StringComparison.OrdinalIgnoreCase))
            {
                if(typeof(IAutomationPeer).IsAssignableFrom(ReturnType.GetGenericArguments()[0]))
                    return true;
            }

            return false;
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Type ReturnType
        {
            get 
            {
                // Type.ToString gives no assembly name, so Type.GetType finds only types in the
                // calling assembly or the core library; otherwise it returns null and the next
                // lookup runs.
                if (_returnType == null && _returnTypeString != null)
                    _returnType = Type.GetType(_returnTypeString);

                // Falls back to ReflectionUtils. A found type is stored in _returnType, so later
                // reads skip both lookups.
                if (_returnType == null && _returnTypeString != null)
                    _returnType = ReflectionUtils.GetType(_returnTypeString);

                return _returnType; 
            }
            set
            {
                _returnType = value;
                if (_returnType == null)
                    _returnTypeString = null;
                else
                _returnTypeString = _returnType.ToString();
            }
        }

        /// <summary>
        /// Setting the name alone does not reset a Type already resolved and stored in _returnType.
        /// </summary>
        [DataMember]
        public string ReturnTypeName
        {
            get { return _returnTypeString; }
            set { _returnTypeString = value; }
        }

        [DataMember]
        public object[] Parameters
        {
            get 
            {
                // Never returns null. A missing array, as after deserializing without parameters,
                // becomes an empty array and is stored.
                if (_params == null)
                    _params = new object[] { };

                return _params; 
            }
            set { _params = value; }
        }
    }
}
