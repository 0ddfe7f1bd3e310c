namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains all TileList related constants.
    /// </summary>
    public static class TileListConstants
    {
        /// <summary>
        /// CSS class for the top level TileList div element
        /// </summary>
        public const string CssRadTileList = @"RadTileList";
        
        /// <summary>
        /// The string to use in RadTileList.GetControl method to retrieve instance of TileList
        /// </summary>
        public const string TileListKey = @"RadTileList";

        /// <summary>
        /// CSS class for the top level TileList Tile element
        /// </summary>
        public const string CssRadTile = @"RadTile";

        /// <summary>
        /// The string to use in RadTileList.GetControl method to retrieve instance of Tile
        /// </summary>
        public const string TileKey = @"RadTile";
    }
}
