namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Contains the possible wizard types.
    /// </summary>
    public enum WizardStepType
    {
        /// <summary>
        /// Automatically assigned wizard type
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Complete wizard type - Displays a message to indicate complete.
        /// </summary>
        Complete,
        /// <summary>
        /// Finish wizard type - the last step before Complete type. Usually the fourth step of a wizard.
        /// </summary>
        Finish,
        /// <summary>
        /// Start wizard type - the first step in a wizard.
        /// </summary>
        Start,
        /// <summary>
        /// (default) typical step that appear between the start step and the finish step. 
        /// </summary>
        Step
    }
}
