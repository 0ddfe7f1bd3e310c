namespace ArtOfTest.Common.Design.CodeGeneration
{
    /// <summary>
    /// The language we currently support
    /// </summary>
    public enum CodeGenerationLanguage
    {
        VisualBasic,
        CSharp,
        /// <summary>
        /// Sentinel for no language chosen.
        /// </summary>
        NotSet
    }
}
