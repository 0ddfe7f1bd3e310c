using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Enum special for getting desired selection mode of TileList tiles - if you need some selection mode as part of your test.
    /// </summary>
    public enum TileListSelectionMode
    {
        /// <summary>
        /// Specifies that more than one item could be selected - multiple clicks on a tile will add selection experience. The shift clicking selects the tiles between the selected one and the one where the shift was pressed - the same could be performed with the shift and the arrow keys from the keyboard. To remove some selection, just fire a new single click, double click or tap event on a selected tile or use the shortcurt ctrl+click.
        /// </summary>
        Multiple = 0,

        /// <summary>
        /// Specifies that a selection is disabled and tiles are only - clickable (ie. href).
        /// </summary>
        None,

        /// <summary>
        /// Specifies that only one tile could be selected  - only one click, double click or tap event could perform selection on a tile.
        /// </summary>
        Single
    }
}
