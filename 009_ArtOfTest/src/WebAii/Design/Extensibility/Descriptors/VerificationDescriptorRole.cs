namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Picks how a verification descriptor is used: as a wait that must be satisfied, or as an
    /// ordinary verification.
    /// </summary>
    public enum VerificationDescriptorRole
    {
        /// <summary>
        /// This verification role is used to specify that the VerificationDescriptor will be used as 'Wait' for the requirements'
        /// </summary>
        Wait,

        /// <summary>
        /// This verification role is a normal verification and the states similar to what it is in Camino.
        /// </summary>
        Verification
    }
}
