namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Contains the possible wizard bar positions.
    /// </summary>
    public enum WizardBarPosition
    {
        /// <summary>
        /// Valid top position, this is the default.
        /// </summary>
        Top = 0,
        /// <summary>
        /// Valid bottom position.
        /// </summary>
        Bottom,
        /// <summary>
        /// Valid left position.
        /// </summary>
        Left,
        /// <summary>
        /// Valid right position.
        /// </summary>
        Right
    }
}
