using System;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented to provide the verification types supported by a UI provider.
    /// </summary>
    public interface IVerificationProvider
    {
        /// <summary>
        /// Gets the verification types.
        /// </summary>
        /// <returns>The verification types.</returns>
        Type[] GetVerifications();
    }
}
