namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Contains the Automation Step states
    /// </summary>
    public enum AutomationStepState
    {
        /// <summary>
        /// The step state for one automation step, either plain or with code behind.
        /// </summary>
        NoCode,
        Coded
    }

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
