using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Enum special for getting desired tile shape - if you need some tile shape as part of your test.
    /// </summary>
    public enum TileShape
    {
        /// <summary>
        /// Specifies that the rendered tile would be with a height equal to the width, the default when javascript is disabled.
        /// </summary>
        Square = 0,

        /// <summary>
        /// Specifies that the rendered tile would be 2x the size of the square tile, defined as Wide.
        /// </summary>
        Wide = 1
    }
}
