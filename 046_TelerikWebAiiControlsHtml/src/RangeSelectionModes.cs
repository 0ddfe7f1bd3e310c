namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Defines how a range of values is selected.
    /// </summary>
    public enum RangeSelectionModes
    {
        /// <summary>
        /// Values 0 to 2, where 0 means range selection is off.
        /// </summary>
        None = 0,
        OnKeyHold = 1,
        ConsecutiveClicks = 2
    }
}
