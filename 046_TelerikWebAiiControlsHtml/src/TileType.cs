using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Enum special for getting desired tile type for a TileList - if you need some tile type as part of your test.
    /// </summary>
    public enum TileType
    {
        /// <summary>
        /// Specifies that the generated tile would be a combination between an image and a text
        /// </summary>
        RadImageAndTextTile = 0,

        /// <summary>
        /// Specifies that the generated tile would be a simple icon
        /// </summary>
        RadIconTile = 1,

        /// <summary>
        /// Specifies that the generated tile would be a simple image
        /// </summary>
        RadImageTile = 2,

        /// <summary>
        /// Specifies that the generated tile would be an html based markup that replace the template tag defined
        /// </summary>
        RadContentTemplateTile = 3,

        /// <summary>
        /// Specifies that the generated tile would be a simple text
        /// </summary>
        RadTextTile = 4,

        /// <summary>
        /// Specifies that the generated tile would should be considered as live and present dynamic images
        /// </summary>
        RadLiveTile=5
    }
}
