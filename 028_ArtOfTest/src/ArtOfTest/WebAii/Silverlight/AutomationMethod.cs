using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Represents an automation method, used when constructing an
    /// object from within an AUT within the recorder.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class AutomationMethod
    {
        private string _name;
        private Type _returnType;
        private string _returnTypeString;
        private object[] _params;

        /// <summary>
        /// Initialize a new instance of <see cref="AutomationMethod"/>.
        /// </summary>
        /// <param name="name">Name of the method invoked on the object within the aut.</param>
        /// <param name="returnType">The type of object this method returns. If NULL, nothing is returned.</param>
        public AutomationMethod(string name, Type returnType)
        {
            _name = name;
            _returnType = returnType;
            // The type name is stored so the return type can be carried as a string and resolved
            // again after deserialization.
            if (returnType == null)
                _returnTypeString = null;
            else
                _returnTypeString = _returnType.ToString();
        }

        /// <summary>
        /// Determines if the return type from invoking the method will be
        /// of type <see cref="IAutomationPeer"/> and should be exported.
        /// </summary>
        /// <returns>True if this method's return type derives from IAutomationPeer, false otherwise.</returns>
        public bool ReturnsAutomationPeer()
        {
            // Optimizations
            if (ReturnType == null || ReturnType.IsEnum || ReturnType.IsValueType  || ReturnType == typeof(string))
                return false;

            if (typeof(IAutomationPeer).IsAssignableFrom(ReturnType))
                return true;

            // See if we have a list with a peer in it
            if (ReturnType.Name.Equals("List`1", StringComparison.Ordinal) &&
                (typeof(IAutomationPeer).IsAssignableFrom(ReturnType.GetGenericArguments()[0])))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The name of the method.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The return type of the expected return value.
        /// </summary>
        public Type ReturnType
        {
            get
            {
                if (_returnType == null &&
                    _returnTypeString != null)
                {
                    // Type.GetType finds only types in mscorlib and the calling assembly from a
                    // plain name, so ReflectionUtils is tried next.
                    _returnType = System.Type.GetType(_returnTypeString);
                }

                if (_returnType == null &&
                    _returnTypeString != null)
                {
                    _returnType = ReflectionUtils.GetType(_returnTypeString);
                }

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
        /// The type name of the return type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string ReturnTypeName
        {
            get { return _returnTypeString; }
            set { _returnTypeString = value; }
        }

        /// <summary>
        /// The parameters to be sent when invoking the method
        /// within an aut.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public object[] Parameters
        {
            get
            {
                // Never returns null; an empty array stands in for no parameters.
                if (_params == null)
                    _params = new object[0];

                return _params;
            }

            set { _params = value; }
        }
    }
}
