namespace ArtOfTest.Licensing.Exceptions
{
    using System;

    /// <summary>
    /// An ApplicationException that only carries the message passed in.
    /// </summary>
    internal class LicenseFoundException : ApplicationException
    {
        internal LicenseFoundException(string msg):base(msg)
        {

        }
    }
}
