namespace ArtOfTest.WebAii.Design.ProjectModel
{
    // AutomationStepState is built from its copy in ArtOfTest.Common.Design.ProjectModel, which callers use.

    /// <summary>
    /// Used in options of - Delete all coded steps - function
    /// </summary>
    public enum DeleteAllCodedStepsOption
    {
        ActiveCodeBehindFile,
        DoNotActiveCodeBehindFile,
        /// <summary>
        /// NotSet marks that no choice has been made yet for the delete-all-coded-steps option.
        /// </summary>
        NotSet
    }

    /// <summary>
    /// Contains the supported code types
    /// </summary>
    enum CodeType
    {
        CSharp,
        VB,
        /// <summary>
        /// Any language other than C# or VB maps to NotSupported.
        /// </summary>
        NotSupported
    }
}
