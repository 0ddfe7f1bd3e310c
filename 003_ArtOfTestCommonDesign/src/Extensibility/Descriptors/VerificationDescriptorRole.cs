namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Specifies the role of a verification descriptor.
    /// </summary>
    public enum VerificationDescriptorRole
    {
        /// <summary>
        /// Values differ from AutomationDescriptorType, so a cast between the two enums does not
        /// map by name.
        /// </summary>
        Wait = 0,
        Verification = 1,
        Extraction = 2,
    }
}
