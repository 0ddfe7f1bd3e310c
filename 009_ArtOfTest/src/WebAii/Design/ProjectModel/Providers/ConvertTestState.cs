namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Describes whether a test conversion was successfull or not
    /// </summary>
    public enum ConvertTestState
    {
        /// <summary>
        /// Describes whether a conversion is applicable to a specific test 
        /// type
        /// </summary>
        RequestConversion,

        /// <summary>
        /// Cancels any previous requests
        /// </summary>
        CancelConversion,

        /// <summary>
        /// Indicates whether a test conversion was successfull
        /// </summary>
        SuccessfulConversion,

        /// <summary>
        /// Indicates whether a conversion failed
        /// </summary>
        FailedConversion
    }
}
