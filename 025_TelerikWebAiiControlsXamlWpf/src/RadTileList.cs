/*
 * Collects the tiles found under a tile list, keyed by their DisplayIndex, for both the concrete
 * Tile type and the ITile interface.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadTileList : Control, IRadTileList
    {
        System.Collections.Generic.IDictionary<int, ITile> IRadTileList.Tiles
        {
            get
            {
                // Copies Tiles into a new dictionary typed by ITile, so changing the copy does not
                // affect the field.
                return this.Tiles.ToDictionary(pair => pair.Key, pair => (ITile)pair.Value);
            }
           
        }

        private System.Collections.Generic.Dictionary<int, Tile> tiles;
        public System.Collections.Generic.Dictionary<int, Tile> Tiles
        {
            get
            {
                var tiles = Find.AllByType<Tile>();

                this.tiles = new System.Collections.Generic.Dictionary<int, Tile>();

                foreach (Tile tile in tiles)
                {
                    try
                    {
                        int displayIndex = 0;

                        displayIndex = tile.DisplayIndex;


                        // Add throws on a repeated index and the empty catch skips that tile, so
                        // the first one found wins: indices 0, 1, 1 give two entries. A tile whose
                        // DisplayIndex read fails is skipped as well.
                        this.tiles.Add(displayIndex, tile);
                    }
                    catch { }
                }

                return this.tiles;
            }
        }
    }
}
