/*
 * Marker exception with no message or data; only its type carries meaning.
 */
namespace ArtOfTest.Licensing.Exceptions
{
    using System;

    internal class TrialLicenseValidException : ApplicationException
    {
        internal TrialLicenseValidException()
        {
        }
    }
}
