namespace ArtOfTest.Licensing.Exceptions
{
    using System;

    /// <summary>
    /// An ApplicationException with no message or data; its type alone carries the meaning.
    /// </summary>
    internal class TrialLicenseNotValidException : ApplicationException
    {
        internal TrialLicenseNotValidException()
        {

        }

    }
}
