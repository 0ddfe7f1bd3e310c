/*
 * Wraps the platform Win32Exception so that its native error code can be read as a Win32ErrorCode
 * and appears at the front of the message, both by name and by number.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    public class Win32Exception : System.ComponentModel.Win32Exception
    {
        public Win32Exception() { }
        public Win32Exception(int errorCode, string message = null) : base(errorCode, message) { }
        public Win32Exception(Win32ErrorCode error, string message = null) : base((int)error, message) { }
        public Win32Exception(string message) : base(message) { }
        public Win32Exception(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// A code with no matching enum member still casts, and then prints as its bare number.
        /// </summary>
        public Win32ErrorCode Win32ErrorCode { get { return (Win32ErrorCode)this.NativeErrorCode; } }

        public override string Message
        {
            get
            {
                // The result reads as "name (number) : base text".
                return string.Format("{0} ({1}) : {2}", (Win32ErrorCode)this.NativeErrorCode, this.NativeErrorCode, base.Message);
            }
        }
    }  
}
