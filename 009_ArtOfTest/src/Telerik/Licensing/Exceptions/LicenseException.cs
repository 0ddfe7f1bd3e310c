using System;

namespace Telerik.Licensing.Exceptions
{
    /// <summary>
    /// A fault of the licence check, which the IDE's main window (LmCheck) catches to log it and shut down.
    /// </summary>
    public class LicenseException : Exception
    {
        public LicenseException(string message)
            : base(message)
        {
        }
    }
}
