namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Specifies whether or not to make the code behind file that contained 
    /// the deleted coded step the active code behind
    /// </summary>
    public enum DeleteAllCodedStepsOption
    {
        /// <summary>
        /// Specfifies that the code behind file that contained the deleted code should be 
        /// made active.
        /// </summary>
        ActiveCodeBehindFile,
        /// <summary>
        /// Specfifies that the code behind file that contained the deleted code should NOT be 
        /// made active.
        /// </summary>
        DoNotActiveCodeBehindFile,
        /// <summary>
        /// Specifies that the value has not been explicitly set.
        /// </summary>
        NotSet
    }
}
