using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Enum special for getting desired scrolling mode of TileList tiles - if you need some scrolling mode as part of your test.
    /// </summary>
    public enum TileListScrollingMode
    {
        /// <summary>
        /// Specifies that the scrollbars will be highligted when the tile container overflows
        /// </summary>
        Auto = 1,

        /// <summary>
        /// Specifies that no scrollbars are generated.
        /// </summary>
        None = 2,

        /// <summary>
        /// Specifies that native scrollbars will be generated for overflow containers. Related with kinetic scrolling.
        /// </summary>
        Native = 4,

        /// <summary>
        /// Specifies that trackpad scrolling will be use when the tile container overflows.
        /// </summary>
        Accelerated = 8
    }
}
