using System.Linq;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Describes the item orientation in the progress bar.
    /// Horizontal - the items are displayed horizontally from left to right.
    /// Vertical - the items are displayed vertically from top to bottom.
    /// </summary>
    public enum ProgressBarOrientation
    {
        /// <summary>
        /// Horizontal Orientation
        /// </summary>
        Horizontal,
        /// <summary>
        /// Vertical Orientation
        /// </summary>
        Vertical
    }

    /// <summary>
    /// Defines what the progress bar shows: a plain value, a percentage or chunks.
    /// </summary>
    public enum ProgressBarType
    {
        /// <summary>
        /// Progress is shown as a raw value.
        /// </summary>
        Value,
        /// <summary>
        /// Progress is shown as a percentage.
        /// </summary>
        Percent,
        /// <summary>
        /// Progress is shown as discrete chunks.
        /// </summary>
        Chunk

    }
}
