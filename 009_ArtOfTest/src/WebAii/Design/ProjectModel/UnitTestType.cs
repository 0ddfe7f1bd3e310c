namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Defines test types
    /// </summary>
    public enum UnitTestType
    {
        /// <summary>
        /// NUnit type
        /// </summary>
        NUnit,

        /// <summary>
        /// Visual Studio Team Edition test type
        /// </summary>
        VS
    }
}
