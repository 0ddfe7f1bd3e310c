namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// What a recorder window is opened for.
    /// </summary>
    public enum RecorderMode
    {
        /// <summary>
        /// Recording new steps into the test.
        /// </summary>
        Recording
    }
}
