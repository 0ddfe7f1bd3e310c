using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Method description sent to a remote app; the return type travels as a string and is resolved
    /// lazily.
    /// </summary>
    [DataContract]
    public class AutomationMethod
    {
        #region Private Members
        private string _name;
        private Type _returnType;
        private string _returnTypeString;
        private object[] _params;
        #endregion

        #region Constructor
        public AutomationMethod(string name, Type returnType)
        {          
            _name = name;
            _returnType = returnType;

            if (returnType == null)
            {
                _returnTypeString = null;
            }
            else
            {
                _returnTypeString = _returnType.ToString();
            }
        }

        public bool ReturnsAutomationPeer()
        {
            // Checked first so that value types and strings never reach the peer checks; a method
            // with no ReturnType returns no peer.
            if (ReturnType == null || ReturnType.IsEnum || ReturnType.IsValueType || ReturnType == typeof(string))
            {
                return false;
            }
            // Check if the type itself if an automation peer
            if (typeof(IAutomationPeer).IsAssignableFrom(ReturnType))
            {
                return true;
            }
            // Check if the type is a list of automation peers
            if (ReturnType.Name.Equals("List`1", StringComparison.Ordinal) && typeof(IAutomationPeer).IsAssignableFrom(ReturnType.GetGenericArguments()[0]))
            {
                return true;
            }
            // Otherwise, it is not an issue
            return false;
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

        public Type ReturnType
        {
            get
            {
                // After deserialization only the string is set, so the Type is rebuilt on first
                // read and cached.
                if (_returnType == null && _returnTypeString != null)
                {
                    // Type.GetType resolves only types it can find from the name, hence the
                    // fallback below.
                    _returnType = Type.GetType(_returnTypeString);
                }
                if (_returnType == null && _returnTypeString != null)
                {
                    _returnType = ReflectionUtils.GetType(_returnTypeString);
                }

                return _returnType;
            }
            set
            {
                _returnType = value;

                if (_returnType == null)
                {
                    _returnTypeString = null;
                }
                else
                {
                    _returnTypeString = _returnType.ToString();
                }
            }
        }

        [DataMember]
        public string ReturnTypeName
        {
            get
            {
                return _returnTypeString;
            }
            set
            {
                _returnTypeString = value;
            }
        }

        /// <summary>
        /// Serialized along with the method; InvokeMethod sets it to a copy of the call arguments.
        /// </summary>
        [DataMember]
        public object[] Parameters
        {
            set
            {
                _params = value;
            }
            get
            {
                if (_params == null)
                {
                    // Return a new empty array if the getter is called.
                    // This way we avoid errors when setting reflected values on the app, when the method has no params

                    _params = new object[0];
                }
                return _params;
            }
        }
        #endregion
    }
}
