namespace PuppeteerSharp.PageAccessibility
{
    /// <summary>
    /// Checkbox state.
    /// </summary>
    public enum CheckedState
    {
        /// <summary>
        /// The check box is unchecked.
        /// </summary>
        False,

        /// <summary>
        /// The check box is checked.
        /// </summary>
        True,
        
        /// <summary>
        /// The check box is indeterminate.
        /// </summary>
        Mixed,
    }
}
