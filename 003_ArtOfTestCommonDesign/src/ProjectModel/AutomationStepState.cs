namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Enumerates the states of an automation step.
    /// </summary>
    public enum AutomationStepState
    {
        /// <summary>
        /// Specifies that the step has no code.
        /// </summary>
        NoCode,
        /// <summary>
        /// Specifies that the step has code.
        /// </summary>
        Coded
    }

}
