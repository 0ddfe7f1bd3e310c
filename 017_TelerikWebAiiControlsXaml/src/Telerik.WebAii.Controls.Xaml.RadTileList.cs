/*
 * Collects every Tile under the list and keys it by its DisplayIndex. The interface view builds a
 * second dictionary over the same tiles, with values typed as ITile.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadTileList : Control, IRadTileList
    {
        Dictionary<int, Tile> tiles;

        /// <summary>
        /// Constructor
        /// This is the internal constructor called by WebAii
        /// </summary>
        public RadTileList()
        {

        }
        /// <summary>
        /// Gets the generated Tiles by RadTileList
        /// </summary>
        public Dictionary<int, Tile> Tiles
        {
            get
            {
                IList<Tile> radtiles = Find.AllByType<Tile>();

                // Each read builds a new dictionary and replaces the field, so dictionaries
                // returned earlier are left unchanged and a newly generated tile only appears on
                // the next read.
                tiles = new Dictionary<int, Tile>();

                foreach (Tile t in radtiles)
                {
                    try
                    {
                        int previousIndex = 0;
                        previousIndex = t.DisplayIndex;

                        // Add throws on a duplicate key, and the catch then drops that tile, so
                        // the first one found wins. For example, tiles with indexes 0, 1 and 1
                        // give keys 0 and 1, and key 1 holds the first of the two. A failure while
                        // reading DisplayIndex is also swallowed.
                        tiles.Add(previousIndex, t);
                    }
                    catch
                    {
                        // ignore the tile, duplicated DisplayIndexes for the items
                    }

                }
                return tiles;
            }
        }

        #region AutomationWrappers

        System.Collections.Generic.IDictionary<int, ITile> IRadTileList.Tiles
        {
            get
            {
                // Reads Tiles again, so every access queries the visual tree anew.
                return this.Tiles.ToDictionary(pair => pair.Key, pair => (ITile)pair.Value);
            }
        }

        #endregion
    }
}
