namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// This interface is implemented by both the runtime and the designtime to specify
    /// the the result of a verification
    /// </summary>
    public interface IVerificationResult
    {
        /// <summary>
        /// Indicates whether a verification passed
        /// </summary>
        bool Passed { get; }

    }
}
