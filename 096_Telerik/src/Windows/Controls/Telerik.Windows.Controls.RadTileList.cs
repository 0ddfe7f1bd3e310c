/*
 * Turns items into Tile containers, creating the tiles itself when the list is bound to data. It
 * sorts the tiles into TileGroup collections, keeps a display order for tiles and for groups, and
 * works out which grid slots each tile covers. It also drives selection, touch scrolling and
 * swipe-to-drag reordering. Item changes enter through OnItemsChanged and take one of two paths:
 * full auto-generation, or an incremental add or remove. Both paths fill RealizedItems and
 * RealizedTiles, and the display-index maps are built from those. Slot placement state lasts until
 * Refresh clears it, and tile clicks, taps and SelectedItem changes are applied through a
 * SelectionHandler that SelectionMode swaps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.TileList;
using Telerik.Windows.Controls.TileList.Selection;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a list control which displays tiles.
    /// </summary>
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    [TelerikToolboxCategory("Navigation")]
    public class RadTileList : ItemsControl
    {
        /// <summary>
        /// Maps display position to tile position: entry d holds the index in RealizedTiles of the
        /// tile shown at display position d. The getter fills it lazily, and the add and remove
        /// paths keep it in step with the tiles.
        /// </summary>
        private List<int> displayIndexes = new List<int>(5);
        /// <summary>
        /// When false, SetDisplayIndexForNewGroup does nothing. GenerateTileGroups clears it while
        /// it adds many groups, and InitializeGroupDisplayIndexes sets it back after numbering them
        /// all in one pass.
        /// </summary>
        private bool initializeAllGroupsDisplayIndices = true;
        /// <summary>
        /// Grid slots already occupied in the current layout pass, keyed by a Point whose X is the
        /// row and whose Y is the column. A double or quadruple tile appears under each slot it
        /// covers.
        /// </summary>
        private readonly Dictionary<Point, Tile> takenSlots = new Dictionary<Point, Tile>();
        /// <summary>
        /// Slots the placement walk passed over because a double or quadruple tile could not start
        /// there. Keyed like takenSlots and mapped to the tile that was rejected.
        /// </summary>
        private readonly Dictionary<Point, Tile> emptyPlaceholders = new Dictionary<Point, Tile>();
        /// <summary>
        /// Tiles already positioned since the last Refresh. PlaceTile and PrepareTileForAnimation
        /// skip any tile in here, so a tile is placed at most once per pass.
        /// </summary>
        private readonly List<Tile> initializedTiles = new List<Tile>();
        /// <summary>
        /// While a vertical swipe is below the drag threshold, the swiped tile moves by this
        /// fraction of the finger distance, so it lags behind the touch.
        /// </summary>
        private readonly double verticalSwipeResistanceFactor = 0.5;
        /// <summary>
        /// Accumulated vertical swipe distance beyond which a touch drag of the swiped tile starts
        /// instead of a simple translate.
        /// </summary>
        private readonly double verticalSwipeDragTreshold = 150;

        /// <summary>
        /// Catch-all group for tiles that arrive without a group. SetDefaultGroup adds it to Groups
        /// the first time it receives a tile.
        /// </summary>
        private TileGroup defaultGroup = new TileGroup();

        #region DisplayIndex

        Tile Tile { get; set; }

        /// <summary>
        /// Becomes true when InitializeDisplayIndexes runs, and false again on ClearDisplayIndexMap
        /// or ResetState. While true, it also switches on the range check in CheckDisplayIndex.
        /// </summary>
        internal bool DisplayIndexesCreated { get; private set; }

        /// <summary>
        /// Contains the indexes of tiles in their display order.
        /// </summary>
        internal List<int> DisplayIndexes
        {
            // Reading the list triggers the initial numbering when tiles exist but the map has not
            // been built yet.
            get
            {
                if (!this.DisplayIndexesCreated && this.RealizedTiles.Count > 0)
                {
                    this.InitializeDisplayIndexes();
                }
                return this.displayIndexes;
            }
            private set
            {
                this.displayIndexes = value;
            }
        }

        /// <summary>
        /// Runs at most once until the flag is cleared. The first loop collects tiles that already
        /// carry a DisplayIndex, rejecting out-of-range and duplicate values. The second gives each
        /// remaining tile the lowest free number, and the third writes the map in display order.
        /// Example: tile A with DisplayIndex 1 and tiles B and C with none end up as A=1, B=0, C=2,
        /// and the list becomes [1, 0, 2].
        /// </summary>
        internal void InitializeDisplayIndexes()
        {
            if (this.DisplayIndexesCreated)
            {
                return;
            }

            // Set before the loops because the final loop reads DisplayIndexes, whose getter would
            // call this method again while the flag is still false.
            this.DisplayIndexesCreated = true;

            int count = this.RealizedTiles.Count;
            var indexMap = new Dictionary<int, int>();

            for (int i = 0; i < count; ++i)
            {
                var tile = this.RealizedTiles[i];
                var displayIndex = tile.DisplayIndex;
                if (tile.DisplayIndex.HasValue)
                {
                    // The flag is already true here, so any value below zero or above Items.Count
                    // throws.
                    this.CheckDisplayIndex(tile, displayIndex);
                }

                if (displayIndex >= 0 && displayIndex.HasValue)
                {
                    // A repeated explicit value throws, so two tiles cannot share a display
                    // position.
                    if (indexMap.ContainsKey(displayIndex.Value))
                    {
                        throw new ArgumentException("DuplicateDisplayIndex");
                    }
                    indexMap.Add(displayIndex.Value, i);
                }
            }

            int n = 0;
            for (int i = 0; i < count; ++i)
            {
                var tile = this.RealizedTiles[i];
                if (!tile.DisplayIndex.HasValue)
                {
                    // n only grows, so each unnumbered tile takes the next number not claimed by
                    // an explicit DisplayIndex. With explicit values 0 and 2, the first two
                    // unnumbered tiles get 1 and 3.
                    while (indexMap.ContainsKey(n))
                    {
                        n++;
                    }
                    indexMap.Add(n, i);
                    tile.DisplayIndex = n;
                    n++;
                }
            }

            // Reads the map by display position 0 to count-1. The explicit and generated values
            // together must cover that range, because a missing key throws KeyNotFoundException.
            for (int i = 0; i < count; ++i)
            {
                this.DisplayIndexes.Add(indexMap[i]);
            }
        }

        /// <summary>
        /// Positions outside the map return null. Otherwise the tile is found by a linear search of
        /// RealizedTiles on its DisplayIndex, not through the map.
        /// </summary>
        internal Tile TileFromDisplayIndex(int displayIndex)
        {
            if (displayIndex < 0 || displayIndex > this.DisplayIndexes.Count - 1)
            {
                return null;
            }

            return this.RealizedTiles.FirstOrDefault(t => t.DisplayIndex == displayIndex);
        }

        /// <summary>
        /// Used once tiles are already numbered. A tile without a DisplayIndex takes its position
        /// in the item collection, and one with a value keeps it. Every other tile at or after that
        /// number is pushed up by one. Example: with tiles numbered 0, 1 and 2, a new tile added at
        /// position 1 with no value becomes 1, and the old 1 and 2 become 2 and 3.
        /// </summary>
        private void SetDisplayIndexForNewTile(Tile tile, int startingIndex)
        {
            int newDisplayIndex = startingIndex;

            if (!tile.DisplayIndex.HasValue)
            {
                tile.DisplayIndex = newDisplayIndex = startingIndex;
            }
            else
            {
                newDisplayIndex = tile.DisplayIndex.Value;
            }

            // The map gets the new entry before tiles are renumbered, so the map shift and the
            // tile shift below agree.
            this.InsertInDisplayIndexes(newDisplayIndex, startingIndex);

            // Excludes the new tile, whose number must stay at the inserted value.
            var tilesAfterNewDisplayIndex = this.RealizedTiles.Where(t => t.DisplayIndex >= newDisplayIndex && t != tile);
            foreach (var t in tilesAfterNewDisplayIndex)
            {
                t.DisplayIndex = t.DisplayIndex + 1;
            }
        }

        /// <summary>
        /// startingIndex is the removed tile's old position in the item collection. Its display
        /// position comes back from the map, and every tile numbered above it moves down by one,
        /// closing the gap.
        /// </summary>
        private void SetDisplayIndexForRemovedTiles(int startingIndex)
        {
            int removedDisplayIndex = this.RemoveFromDisplayIndices(startingIndex);

            var tilesAfterRemoved = this.RealizedTiles.Where(t => t.DisplayIndex > removedDisplayIndex);
            foreach (var t in tilesAfterRemoved)
            {
                t.DisplayIndex = t.DisplayIndex - 1;
            }
        }

        /// <summary>
        /// After clearing, the next read of DisplayIndexes or the next added item rebuilds the map
        /// from scratch.
        /// </summary>
        internal void ClearDisplayIndexMap()
        {
            this.DisplayIndexes.Clear();
            this.DisplayIndexesCreated = false;
        }

        private static void ClearDisplayIndexes(IList oldTiles, IList newTiles)
        {
            if (oldTiles != null)
            {
                var count = oldTiles.Count;
                for (var i = 0; i < count; i++)
                {
                    var tile = (Tile)oldTiles[i];
                    if (newTiles == null || !newTiles.Contains(tile))
                    {
                        tile.DisplayIndex = null;
                    }
                }
            }
        }

        /// <summary>
        /// Allows 0 through Items.Count inclusive. A null value compares false and is rejected.
        /// </summary>
        private bool IsDisplayIndexValid(int? displayIndex)
        {
            return displayIndex >= 0 && displayIndex <= this.Items.Count;
        }

        /// <summary>
        /// Inserts the tile's collection position at the given display position. The new item
        /// shifted later items in the collection, so each other entry at or after tileIndex is
        /// incremented. Example: map [1, 0, 2] with a new tile at collection position 1 shown at
        /// display position 0 gives [1, 2, 0, 3]. Display positions past the end of the map are
        /// ignored.
        /// </summary>
        private void InsertInDisplayIndexes(int newDisplayIndex, int tileIndex)
        {
            if (newDisplayIndex >= 0 && newDisplayIndex <= this.DisplayIndexes.Count)
            {
                this.DisplayIndexes.Insert(newDisplayIndex, tileIndex);

                for (int i = 0; i < this.DisplayIndexes.Count; i++)
                {
                    if (this.DisplayIndexes[i] >= tileIndex && i != newDisplayIndex)
                    {
                        this.DisplayIndexes[i]++;
                    }
                }
            }
        }

        /// <summary>
        /// Expects tileIndex to be present; otherwise IndexOf returns -1 and RemoveAt throws.
        /// Entries above the removed collection position are decremented to match the shorter
        /// collection, and the freed display position is returned. Example: removing collection
        /// position 2 from [1, 2, 0, 3] returns 1 and leaves [1, 0, 2].
        /// </summary>
        private int RemoveFromDisplayIndices(int tileIndex)
        {
            var index = this.DisplayIndexes.IndexOf(tileIndex);
            this.DisplayIndexes.RemoveAt(index);

            for (int i = 0; i < this.DisplayIndexes.Count; i++)
            {
                if (this.DisplayIndexes[i] >= tileIndex)
                {
                    this.DisplayIndexes[i]--;
                }
            }

            return index;
        }

        /// <summary>
        /// The range check applies only after the display map has been built; before that, any
        /// value passes.
        /// </summary>
        internal void CheckDisplayIndex(Tile tile, int? displayIndex)
        {
            if (!this.IsDisplayIndexValid(displayIndex) && this.DisplayIndexesCreated)
            {
                throw new ArgumentOutOfRangeException("displayIndex", string.Format("DisplayIndex out of range! {0}", tile.Content));
            }
        }

        #endregion DisplayIndex

        #region Group

        private TileGroup Group { get; set; }

        List<int> groupDisplayIndexes;
        /// <summary>
        /// Created on first access and emptied in place by ClearGroupsDisplayIndexMap, so the same
        /// list instance is used for the control's lifetime.
        /// </summary>
        internal List<int> GroupsDisplayIndexes
        {
            get
            {
                if (this.groupDisplayIndexes == null)
                {
                    this.groupDisplayIndexes = new List<int>(5);
                }
                return this.groupDisplayIndexes;
            }
        }

        /// <summary>
        /// Uses the same numbering scheme as InitializeDisplayIndexes, but over Groups. Explicit
        /// values are validated and checked for duplicates, the rest get the lowest free numbers,
        /// and the list is filled in display order. It appends without clearing; AutoGenerateTiles
        /// empties the list first through ResetState. It also re-enables per-group numbering for
        /// groups added later.
        /// </summary>
        internal void InitializeGroupDisplayIndexes()
        {
            this.initializeAllGroupsDisplayIndices = true;

            int count = this.Groups.Count;
            var indexMap = new Dictionary<int, int>();

            for (int i = 0; i < count; ++i)
            {
                var group = this.Groups[i];
                var displayIndex = group.DisplayIndex;

                if (group.DisplayIndex.HasValue)
                {
                    // For groups only negative values are rejected; there is no upper bound as
                    // there is for tiles.
                    CheckGroupDisplayIndex(group, displayIndex);
                }
                if (displayIndex >= 0 && displayIndex.HasValue)
                {
                    if (indexMap.ContainsKey(displayIndex.Value))
                    {
                        throw new ArgumentException("DuplicateDisplayIndex");
                    }
                    indexMap.Add(displayIndex.Value, i);
                }
            }

            int n = 0;
            for (int i = 0; i < count; ++i)
            {
                var group = this.Groups[i];
                if (!group.DisplayIndex.HasValue)
                {
                    while (indexMap.ContainsKey(n))
                    {
                        n++;
                    }
                    indexMap.Add(n, i);
                    group.DisplayIndex = n;
                    n++;
                }
            }

            for (int i = 0; i < count; ++i)
            {
                this.GroupsDisplayIndexes.Add(indexMap[i]);
            }
        }

        /// <summary>
        /// Numbers a group as it is added to Groups, unless GenerateTileGroups has switched
        /// numbering off. An explicit value is validated and kept. Otherwise the group takes the
        /// smallest value not yet in GroupsDisplayIndexes, so with [0, 1, 3] it gets 2.
        /// </summary>
        private void SetDisplayIndexForNewGroup(TileGroup group)
        {
            if (!this.initializeAllGroupsDisplayIndices)
            {
                return;
            }

            int displayIndex = -1;
            if (group.DisplayIndex.HasValue)
            {
                CheckGroupDisplayIndex(group, group.DisplayIndex);
                displayIndex = group.DisplayIndex.Value;
            }
            else
            {
                displayIndex = 0;
                while (this.GroupsDisplayIndexes.Contains(displayIndex))
                {
                    displayIndex++;
                }
                group.DisplayIndex = displayIndex;
            }

            this.InsertInGroupsDisplayIndexes(displayIndex, group);
        }

        /// <summary>
        /// A value within the list length is inserted at that position, and if it was already
        /// present the following groups are renumbered. A value past the end is appended, and a
        /// negative one is ignored.
        /// </summary>
        private void InsertInGroupsDisplayIndexes(int displayIndex, TileGroup group)
        {
            if (displayIndex >= 0)
            {
                if (displayIndex <= this.GroupsDisplayIndexes.Count)
                {
                    bool needsReorder = this.GroupsDisplayIndexes.Contains(displayIndex);
                    this.GroupsDisplayIndexes.Insert(displayIndex, displayIndex);
                    if (needsReorder)
                    {
                        this.UpdateGroupsDisplayIndices(displayIndex, group);
                    }
                }
                else
                {
                    this.GroupsDisplayIndexes.Add(displayIndex);
                }
            }
        }

        /// <summary>
        /// Walks the entries after the inserted one. Each entry whose next value stays below
        /// Groups.Count is incremented, and one group that held the old value is moved to the new
        /// one. The newly added group is excluded, and each moved group leaves the candidate list,
        /// so no group is moved twice.
        /// </summary>
        private void UpdateGroupsDisplayIndices(int displayIndex, TileGroup group)
        {
            var groupsToUpdate = new List<TileGroup>(this.Groups.Where(g => g != group));
            for (int i = displayIndex + 1; i < this.GroupsDisplayIndexes.Count; i++)
            {
                var currentIndex = this.GroupsDisplayIndexes[i];
                var nextIndex = this.GroupsDisplayIndexes[i] + 1;
                if (nextIndex >= displayIndex && nextIndex < this.Groups.Count)
                {
                    this.GroupsDisplayIndexes[i]++;

                    RadTileList.UpdateGroupDisplayIndex(groupsToUpdate, currentIndex, nextIndex);
                    if (!this.GroupsDisplayIndexes.Contains(nextIndex))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// LastOrDefault picks the last matching group when several share the number. If none
        /// matches, nothing changes.
        /// </summary>
        private static void UpdateGroupDisplayIndex(List<TileGroup> groupsToUpdate, int currentDisplayIndex, int nextDisplayIndex)
        {
            var group = groupsToUpdate.LastOrDefault(g => g.DisplayIndex == currentDisplayIndex);

            if (group != null)
            {
                group.DisplayIndex = nextDisplayIndex;
                groupsToUpdate.Remove(group);
            }
        }

        /// <summary>
        /// Frees the removed group's number in the list, then decrements each remaining group
        /// numbered above it. Example: with groups 0, 1 and 2, removing 1 turns the old 2 into 1.
        /// </summary>
        private void SetDisplayIndexForRemovedGroups(int displayIndex)
        {
            this.RemoveFromGroupsDisplayIndices(displayIndex);

            var groupsAfterRemoved = this.Groups
                .Where(g => g.DisplayIndex > displayIndex);
            foreach (var g in groupsAfterRemoved)
            {
                g.DisplayIndex = g.DisplayIndex - 1;
            }
        }

        /// <summary>
        /// Removes the first occurrence of the value, not the entry at that position, then
        /// decrements larger entries. A value not in the list leaves the list untouched.
        /// </summary>
        private void RemoveFromGroupsDisplayIndices(int displayIndex)
        {
            if (this.GroupsDisplayIndexes.Contains(displayIndex))
            {
                this.GroupsDisplayIndexes.Remove(displayIndex);

                for (int i = 0; i < this.GroupsDisplayIndexes.Count; i++)
                {
                    if (this.GroupsDisplayIndexes[i] >= displayIndex)
                    {
                        this.GroupsDisplayIndexes[i]--;
                    }
                }
            }
        }

        internal void ClearGroupsDisplayIndexMap()
        {
            this.GroupsDisplayIndexes.Clear();
        }

        /// <summary>
        /// A null value compares false against zero and is rejected as well. The message includes
        /// the group's header.
        /// </summary>
        internal static void CheckGroupDisplayIndex(TileGroup group, int? displayIndex)
        {
            if (!RadTileList.IsGroupDisplayIndexValid(displayIndex))
            {
                throw new ArgumentOutOfRangeException("displayIndex", string.Format("Group's DisplayIndex out of range! {0}", group.Header));
            }
        }

        private static bool IsGroupDisplayIndexValid(int? displayIndex)
        {
            return displayIndex >= 0;
        }

        #endregion Group

        #region Rows & Columns

        /// <summary>
        /// When true, RemoveGroup keeps a removed group's tiles in Items instead of removing them
        /// along with the group.
        /// </summary>
        internal bool IsReordering { get; set; }

        private int rowsCount;
        /// <summary>
        /// Values that are not positive, or are below MinRowsCount, are silently ignored and the
        /// previous count stays. Only ResetRowCount can set it to zero, by raising
        /// shouldResetRowCount around the assignment.
        /// </summary>
        internal int RowsCount
        {
            get
            {
                return this.rowsCount;
            }
            set
            {
                if (this.rowsCount != value)
                {
                    if (this.shouldResetRowCount || this.IsRowCountValid(value))
                    {
                        this.rowsCount = value;
                    }
                }
            }
        }

        private int minRowsCount;
        /// <summary>
        /// Raised to 2 when a quadruple tile is realized, since such a tile spans two rows.
        /// ResetMinRowsCount sets it back to 0, and GetCalculatedMinRowsCount recomputes it.
        /// </summary>
        internal int MinRowsCount
        {
            get
            {
                return this.minRowsCount;
            }
            set
            {
                if (this.minRowsCount != value)
                {
                    this.minRowsCount = value;
                }
            }
        }

        private bool shouldResetRowCount;
        private bool IsRowCountValid(int newRowCount)
        {
            return IsValidWhenContainsTiles(newRowCount) && !(newRowCount < this.MinRowsCount);
        }

        private static bool IsValidWhenContainsTiles(int newRowCount)
        {
            return newRowCount > 0;
        }

        /// <summary>
        /// Computes how many rows fit below the group header, with a floor of one and of
        /// MinRowsCount. Example: a height of 505 with a 25-pixel header leaves 480, and 480 / 160
        /// floors to 3 rows. A height of 200 leaves 175, which gives 1 row, raised to 2 when a
        /// quadruple tile is realized.
        /// </summary>
        internal void CalculateRowCount(Size availableSize)
        {
            var height = availableSize.Height - this.GroupHeaderHeight.Value;

            var calculatedMinRowsCount = Math.Max(1, this.GetCalculatedMinRowsCount());
            var dynamicRowsCount = Math.Max(calculatedMinRowsCount, (int)Math.Floor(height / this.TilePlaceHolderSide));

            this.RowsCount = dynamicRowsCount;
        }

        /// <summary>
        /// Recomputes MinRowsCount from the realized tiles as a side effect, so a value raised by a
        /// since-removed quadruple tile drops back here.
        /// </summary>
        int GetCalculatedMinRowsCount()
        {
            this.MinRowsCount = this.RealizedTiles.Any(t => t.TileType == TileType.Quadruple) ? 2 : 0;
            return this.MinRowsCount;
        }

        private void SetMinRowsCount(Tile tile)
        {
            if (tile.TileType == TileType.Quadruple)
            {
                this.MinRowsCount = 2;
            }
        }

        internal void ResetRowsValues()
        {
            this.ResetMinRowsCount();
            this.ResetRowCount();
        }

        internal void ResetMinRowsCount()
        {
            this.MinRowsCount = 0;
        }

        /// <summary>
        /// The flag lets the setter bypass validation, which would otherwise reject zero. It is
        /// lowered right after, so later assignments are validated again.
        /// </summary>
        internal void ResetRowCount()
        {
            this.shouldResetRowCount = true;
            this.RowsCount = 0;
            this.shouldResetRowCount = false;
        }

        /// <summary>
        /// Advances row and column through the slot order until it reaches a slot that is free and
        /// where the tile may start. The caller's row and column are updated in place.
        /// </summary>
        internal void SetNextRowAndColumn(ref int row, ref int column, Tile tile, int startColumn)
        {
            while (this.SlotIsTaken(new Point(row, column)) || !this.PlacementIsValid(row, column, tile))
            {
                this.IncrementToNextSlot(ref row, ref column, startColumn);
            }
        }

        /// <summary>
        /// Slots are walked in pairs of columns, filling a pair row by row before moving right.
        /// Example with startColumn 0 and two rows: (0,0), (0,1), (1,0), (1,1), (0,2), (0,3),
        /// (1,2).
        /// </summary>
        private void IncrementToNextSlot(ref int row, ref int column, int startColumn)
        {
            if ((column - startColumn) % 2 == 0)
            {
                column++;
                return;
            }

            if (row < this.RowsCount - 1)
            {
                column--;
                row++;
            }
            else  // Last row
            {
                row = 0;
                column++;
            }
        }

        /// <summary>
        /// Writes the final Row and Column onto the tile and marks its slots. A null tile, or one
        /// already placed in this pass, is ignored.
        /// </summary>
        internal void PlaceTile(int row, int column, Tile tile)
        {
            if (tile != null && !this.initializedTiles.Contains(tile))
            {
                tile.Row = row;
                tile.Column = column;
                this.MarkTakenPlaceHolders(row, column, tile);

                this.initializedTiles.Add(tile);
            }
        }

        /// <summary>
        /// Works like PlaceTile but writes NewRow and NewColumn, leaving Row and Column holding the
        /// tile's current position.
        /// </summary>
        internal void PrepareTileForAnimation(int row, int column, Tile tile)
        {
            if (tile != null && !this.initializedTiles.Contains(tile))
            {
                tile.NewRow = row;
                tile.NewColumn = column;
                this.MarkTakenPlaceHolders(row, column, tile);

                this.initializedTiles.Add(tile);
            }
        }

        /// <summary>
        /// Rejects three cases. A double or quadruple tile at an odd column would break the column
        /// pairs. A quadruple tile on the last row has no row below it. A group's first tile
        /// anywhere but row 0 would not start the group at the top of a column. In the first two
        /// cases, the first rejection records the slot in emptyPlaceholders. A slot already
        /// recorded there passes that check, and recording it only once keeps Dictionary.Add from
        /// throwing on a duplicate key.
        /// </summary>
        private bool PlacementIsValid(int row, int column, Tile tile)
        {
            var startPoint = new Point(row, column);

            if (column % 2 != 0 && (tile.TileType == TileType.Double || tile.TileType == TileType.Quadruple))
            {
                if (!this.SlotIsEmpty(startPoint))
                {
                    this.emptyPlaceholders.Add(startPoint, tile);
                    return false;
                }
            }

            if (row == this.RowsCount - 1 && tile.TileType == TileType.Quadruple)
            {
                if (!this.SlotIsEmpty(startPoint))
                {
                    this.emptyPlaceholders.Add(startPoint, tile);
                    return false;
                }
            }

            if (row > 0 && TileStartsNewGroup(tile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A tile starts its group when it is the first of the group's ordered child elements. A
        /// tile with no group never does.
        /// </summary>
        private static bool TileStartsNewGroup(Tile tile)
        {
            var group = tile.Group;
            if (group != null && tile == group.OrderedChildElements.FirstOrDefault())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Claims one slot for a single tile, plus the slot to the right for double and quadruple
        /// tiles, plus the two slots below for a quadruple tile. Slots already taken keep their
        /// current owner, and the lower pair is claimed only when both of its slots are free.
        /// </summary>
        private void MarkTakenPlaceHolders(int row, int column, Tile tile)
        {
            var startPoint = new Point(row, column);
            if (!this.SlotIsTaken(startPoint))
            {
                this.takenSlots.Add(startPoint, tile);
            }

            Point secondPoint = new Point(row, column + 1);
            if (tile.TileType == TileType.Double || tile.TileType == TileType.Quadruple)
            {
                if (!this.SlotIsTaken(secondPoint))
                {
                    this.takenSlots.Add(secondPoint, tile);
                }
            }

            var thirdPoint = new Point(row + 1, column);
            var fourthPoint = new Point(row + 1, column + 1);
            if (tile.TileType == TileType.Quadruple)
            {
                if (!this.SlotIsTaken(thirdPoint) && !this.SlotIsTaken(fourthPoint))
                {
                    this.takenSlots.Add(thirdPoint, tile);
                    this.takenSlots.Add(fourthPoint, tile);
                }
            }
        }

        private bool SlotIsTaken(Point point)
        {
            return this.takenSlots.ContainsKey(point);
        }

        private bool SlotIsEmpty(Point point)
        {
            return this.emptyPlaceholders.ContainsKey(point);
        }

        internal Dictionary<Point, Tile> GetTakenSlots()
        {
            return this.takenSlots;
        }

        /// <summary>
        /// Counts distinct slot-and-tile pairs across taken and skipped slots. The same point
        /// listed in both dictionaries with different tiles counts twice.
        /// </summary>
        internal int GetAllSlotsCount()
        {
            return this.takenSlots.Union(this.emptyPlaceholders)
                                        .Count();
        }

        internal static Point CalculateTileNewLocation(Tile tile, double placeHolderSide)
        {
            return RadTileList.CalculateTileNewLocation(tile, 0, placeHolderSide, 0);
        }

        /// <summary>
        /// Uses the pending NewRow and NewColumn, shifted left by firstColumnIndex, so the position
        /// is relative to the first column being laid out.
        /// </summary>
        internal static Point CalculateTileNewLocation(Tile tile, int firstColumnIndex, double placeHolderSide, double verticalCorrection)
        {
            var column = tile.NewColumn - firstColumnIndex;
            var row = tile.NewRow;

            return RadTileList.CalculateTileLocation(column, row, placeHolderSide, verticalCorrection);
        }

        internal static Point CalculateTileLocation(Tile tile, int firstColumnIndex, double placeHolderSide)
        {
            return RadTileList.CalculateTileLocation(tile, firstColumnIndex, placeHolderSide, 0);
        }

        internal static Point CalculateTileLocation(Tile tile, int firstColumnIndex, double placeHolderSide, double verticalCorrection)
        {
            var column = tile.Column - firstColumnIndex;
            var row = tile.Row;

            return RadTileList.CalculateTileLocation(column, row, placeHolderSide, verticalCorrection);
        }

        /// <summary>
        /// Multiplies grid coordinates by the slot side and adds the vertical correction to Y.
        /// Example: column 2, row 1, side 160 and correction 25 give (320, 185).
        /// </summary>
        internal static Point CalculateTileLocation(int column, int row, double placeHolderSide, double verticalCorrection)
        {
            return new Point(column * placeHolderSide, row * placeHolderSide + verticalCorrection);
        }

        /// <summary>
        /// Clears all per-pass layout state. Without it, PlaceTile would skip each tile placed in
        /// an earlier pass, and old slots would still count as taken.
        /// </summary>
        internal void Refresh()
        {
            this.initializedTiles.Clear();
            this.takenSlots.Clear();
            this.emptyPlaceholders.Clear();
        }

        #endregion Rows & Columns

        #region Drag&Drop

        internal bool DisableTouchDrag
        {
            get;
            set;
        }

        /// <summary>
        /// The tile under the current touch swipe. Vertical swipes move or drag it, and
        /// SwipeFinished clears it.
        /// </summary>
        internal Tile CurrentlySwipedTile
        {
            get;
            set;
        }

        /// <summary>
        /// While true, swipe inertia does not scroll the list. OnSwipeInertiaFinished lowers it
        /// again.
        /// </summary>
        internal bool ShouldDisableSwipeInertiaAfterDragCompleted
        {
            get;
            set;
        }

        /// <summary>
        /// Looked up in the visual tree on each access, so it is null until the template has
        /// produced a ScrollViewer.
        /// </summary>
        internal ScrollViewer ScrollViewer
        {
            get
            {
                return this.ChildrenOfType<ScrollViewer>().FirstOrDefault();
            }
        }

        internal double HorizontalOffset
        {
            get
            {
                if (this.ScrollViewer != null)
                {
                    return this.ScrollViewer.HorizontalOffset;
                }
                return 0;
            }
        }

        /// <summary>
        /// Removes the touch handlers first, so a control loaded more than once does not get each
        /// handler twice. The LayoutUpdated handler waits for the template's scroll bars to appear.
        /// </summary>
        private void InitializeTouch()
        {
            this.CleanUpTouch();

            TouchManager.AddTouchMoveEventHandler(this, this.OnMove, false);
            TouchManager.AddSwipeStartedEventHandler(this, this.OnSwipeStarted, false);
            TouchManager.AddSwipeEventHandler(this, this.OnSwipe, false);
            TouchManager.AddSwipeFinishedEventHandler(this, this.OnSwipeFinished, false);
            TouchManager.AddSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted, false);
            TouchManager.AddSwipeInertiaEventHandler(this, this.OnSwipeInertia, false);
            TouchManager.AddSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished, false);

            this.LayoutUpdated += this.OnLayoutUpdated;
        }

        private void CleanUpTouch()
        {
            TouchManager.RemoveTouchMoveEventHandler(this, this.OnMove);
            TouchManager.RemoveSwipeStartedEventHandler(this, this.OnSwipeStarted);
            TouchManager.RemoveSwipeEventHandler(this, this.OnSwipe);
            TouchManager.RemoveSwipeFinishedEventHandler(this, this.OnSwipeFinished);
            TouchManager.RemoveSwipeInertiaStartedEventHandler(this, this.OnSwipeInertiaStarted);
            TouchManager.RemoveSwipeInertiaEventHandler(this, this.OnSwipeInertia);
            TouchManager.RemoveSwipeInertiaFinishedEventHandler(this, this.OnSwipeInertiaFinished);
        }

        /// <summary>
        /// Forwards each touch move to an active drag operation, so the drag follows the finger.
        /// </summary>
        private void OnMove(object sender, TouchEventArgs e)
        {
            var pos = e.GetTouchPoint(this).Position;
            this.OnDragSourceTapMove(pos);
        }

        /// <summary>
        /// Marking the event handled keeps it from bubbling further up the tree.
        /// </summary>
        private void OnSwipeStarted(object sender, TouchEventArgs args)
        {
            args.Handled = true;
        }

        /// <summary>
        /// Without an active drag, a mostly horizontal swipe moves the offset opposite to the
        /// finger's horizontal change, unless a vertical swipe on a tile has already begun. A
        /// mostly vertical swipe accumulates distance. Once the accumulated distance exceeds 10
        /// pixels, it moves or starts dragging the swiped tile and forwards the touch position to
        /// the drag. The horizontal branch resets the accumulator, so small vertical wobble during
        /// a scroll does not build up.
        /// </summary>
        private void OnSwipe(object sender, SwipeEventArgs e)
        {
            var horizontalChange = e.HorizontalChange;
            var verticalChange = e.VerticalChange;

            if (!DragDropManager.IsDragInProgress)
            {
                if (CanScrollHorizontally(horizontalChange, verticalChange))
                {
                    if (!this.isVerticallySwiping)
                    {
                        this.ScrollToHorizontalOffset(this.HorizontalOffset - horizontalChange);
                        this.acumulatedVerticalSwipeDistance = 0;
                    }
                }
                else
                {
                    this.acumulatedVerticalSwipeDistance -= verticalChange;

                    if (Math.Abs(this.acumulatedVerticalSwipeDistance) > 10)
                    {
                        this.VerticalSwipe(this.acumulatedVerticalSwipeDistance);
                        var position = e.GetTouchPoint(this).Position;
                        this.OnDragSourceTapMove(position);
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Forwarded only when both a root visual and an active drag operation exist.
        /// </summary>
        private void OnDragSourceTapMove(Point position)
        {
            if (ApplicationHelper.RootVisual != null && DragDropManager.DragOperation != null)
            {
                DragDropManager.DragOperation.DragSourceTapMove(position, this.CurrentlySwipedTile);
            }
        }

        /// <summary>
        /// Resets the vertical accumulator and the swiped tile before telling the drag operation
        /// where the touch ended.
        /// </summary>
        private void OnSwipeFinished(object sender, TouchEventArgs e)
        {
            this.acumulatedVerticalSwipeDistance = 0;

            this.SwipeFinished();
            this.OnDragSourceTap(e);

            e.Handled = true;
        }

        private void OnDragSourceTap(TouchEventArgs e)
        {
            if (ApplicationHelper.RootVisual != null && DragDropManager.DragOperation != null)
            {
                DragDropManager.DragOperation.DragSourceTapUp(e.GetTouchPoint(this).Position, this.CurrentlySwipedTile);
            }
        }

        private void OnSwipeInertiaStarted(object sender, RadRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls horizontally the same way as OnSwipe, but inertia never moves or drags a tile.
        /// It is suppressed while ShouldDisableSwipeInertiaAfterDragCompleted is set.
        /// </summary>
        private void OnSwipeInertia(object sender, SwipeInertiaEventArgs e)
        {
            var horizontalChange = e.HorizontalChange;
            var verticalChange = e.VerticalChange;

            if (!DragDropManager.IsDragInProgress && !this.ShouldDisableSwipeInertiaAfterDragCompleted)
            {
                if (CanScrollHorizontally(horizontalChange, verticalChange))
                {
                    if (!this.isVerticallySwiping)
                    {
                        this.ScrollToHorizontalOffset(this.HorizontalOffset - horizontalChange);
                        this.acumulatedVerticalSwipeDistance = 0;
                    }
                }
            }

            e.Handled = true;
        }

        private void OnSwipeInertiaFinished(object sender, RadRoutedEventArgs e)
        {
            this.ShouldDisableSwipeInertiaAfterDragCompleted = false;
            e.Handled = true;
        }

        internal void ScrollToHorizontalOffset(double offset)
        {
            if (this.ScrollViewer != null)
            {
                this.ScrollViewer.ScrollToHorizontalOffset(offset);
            }
        }

        #region Vertical Swipe

        /// <summary>
        /// Does nothing without a swiped tile or when reordering is disabled. Otherwise it sets
        /// isVerticallySwiping, which blocks horizontal scrolling until SwipeFinished. Beyond the
        /// drag threshold, a touch drag starts if none is running. Below it, the tile is shifted
        /// vertically by half the distance. Example: an accumulated distance of -60 shifts the tile
        /// 30 pixels down, and a distance of 151 starts a drag.
        /// </summary>
        internal void VerticalSwipe(double verticalDistance)
        {
            if (this.CurrentlySwipedTile == null || this.TileReorderMode == TileReorderMode.Disabled)
            {
                return;
            }

            this.isVerticallySwiping = true;
            if (Math.Abs(verticalDistance) > this.verticalSwipeDragTreshold)
            {
                if (!DragDropManager.IsDragInProgress)
                {
                    this.CommenceTileTouchDrag();
                }
            }
            else
            {
                this.CurrentlySwipedTile.RenderTransform = new TranslateTransform
                {
                    X = 0,
                    Y = -verticalDistance * this.verticalSwipeResistanceFactor
                };
            }
        }

        /// <summary>
        /// Removes the preview translation and ends the vertical swipe state, so horizontal
        /// scrolling works again on the next swipe.
        /// </summary>
        internal void SwipeFinished()
        {
            if (this.CurrentlySwipedTile != null)
            {
                this.CurrentlySwipedTile.RenderTransform = null;
            }
            this.CurrentlySwipedTile = null;
            this.isVerticallySwiping = false;
        }

        /// <summary>
        /// Negated sum of vertical changes since the last horizontal step or swipe end. It is
        /// compared against 10 pixels and against the drag threshold.
        /// </summary>
        private double acumulatedVerticalSwipeDistance;
        private bool isVerticallySwiping;
        /// <summary>
        /// Needs the group panel; without one, no drag starts. The drag visual is a 60%-opaque grid
        /// sized like the dragged tile and painted with its background. The offset of minus half
        /// the tile size centres that visual under the finger.
        /// </summary>
        private void CommenceTileTouchDrag()
        {
            var groupPanel = this.ChildrenOfType<TileListGroupPanel>().FirstOrDefault();
            if (groupPanel != null)
            {
                groupPanel.InitializeRequiredProperties(this.CurrentlySwipedTile);
                var draggedTileBackground = groupPanel.StartDragForATile();
                var customDragListImage = new Grid
                {
                    Opacity = 0.6,
                    Background = draggedTileBackground,
                    Height = groupPanel.DraggedTile.ActualHeight,
                    Width = groupPanel.DraggedTile.ActualWidth
                };

                DragDropManager.IsInTouchDrag = true;
                DragDropManager.DoDragDrop(groupPanel.DraggedTile, string.Empty, DragDropEffects.Move, DragDropKeyStates.None, customDragListImage, default(Point), new Point(-groupPanel.DraggedTile.ActualWidth / 2, -groupPanel.DraggedTile.ActualHeight / 2));
            }
        }

        #endregion

        #region Scrolling fixes

        /// <summary>
        /// Disables touch on the scroll bars so that they do not intercept touches.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            // Removes itself the first time a ScrollViewer exists, so touch is switched off on its
            // scroll bars once. Until then it runs on each layout pass.
            if (this.ScrollViewer != null)
            {
                IEnumerable<ScrollBar> scrollBars = this.ScrollViewer.ChildrenOfType<ScrollBar>();

                this.LayoutUpdated -= this.OnLayoutUpdated;

                foreach (var scrollBar in scrollBars)
                {
                    TouchManager.SetTouchMode(scrollBar, TouchMode.None);
                }
            }
        }

        /// <summary>
        /// A swipe counts as horizontal only when its horizontal change is strictly larger in
        /// magnitude, so an exact diagonal counts as vertical.
        /// </summary>
        private static bool CanScrollHorizontally(double horizontalChange, double verticalChange)
        {
            return Math.Abs(horizontalChange) > Math.Abs(verticalChange);
        }

        #endregion Scrolling fixes

        #endregion Drag&Drop

        #region GroupMember

        private string groupMember;
        /// <summary>
        /// Changing the member resets all realized tiles and groups. A non-empty value replaces the
        /// item view's group descriptions with one that groups by that property. An empty or null
        /// value removes grouping and rebuilds tiles from the current items.
        /// </summary>
        public string GroupMember
        {
            get
            {
                return this.groupMember;
            }
            set
            {
                if (this.groupMember != value)
                {
                    this.ResetState();
                    this.groupMember = value;
                    if (!string.IsNullOrEmpty(this.groupMember))
                    {
                        this.AddPropertyGroupDescription(this.groupMember);
                    }
                    else
                    {
                        this.Items.GroupDescriptions.Clear();
                        this.ResetItemsOnItemsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Tiles that are their own items are not grouped through the view. A data item's tile
        /// joins the TileGroup whose Header matches the name of the view group that contains the
        /// item, or a new group is created for it. When the view has no groups, nothing happens
        /// here, and SetDefaultGroup handles the tile afterwards.
        /// </summary>
        private void InsertInGroup(object item, Tile tile)
        {
            if (!(item is Tile))
            {
                this.InsertInGroup(this.Items, item, tile);
            }
        }

        private void InsertInGroup(ICollectionView collectionView, object item, Tile tile)
        {
            if (collectionView != null)
            {
                var group = collectionView.Groups != null ?
                    collectionView.Groups.OfType<CollectionViewGroup>().FirstOrDefault(g => g.Items.Contains(item)) :
                    null;
                if (group != null)
                {
                    var tileGroup = this.Groups.FirstOrDefault(g => g.Header == group.Name);
                    if (tileGroup != null)
                    {
                        tileGroup.Items.Add(tile);
                        tile.Group = tileGroup;
                    }
                    else
                    {
                        this.GenerateNewGroup(group, tile, item);
                    }
                }
            }
        }

        private void AddPropertyGroupDescription(string member)
        {
            this.ClearGroupDescriptors();
            PropertyGroupDescription propertyGroupDescription = new PropertyGroupDescription(member);
            this.Items.GroupDescriptions.Add(propertyGroupDescription);
        }

        private bool suspendItemsReset;

        /// <summary>
        /// Raising suspendItemsReset during the clear keeps any items reset it triggers from
        /// auto-generating tiles before the new description is added.
        /// </summary>
        private void ClearGroupDescriptors()
        {
            this.suspendItemsReset = true;
            this.Items.GroupDescriptions.Clear();
            this.suspendItemsReset = false;
        }

        private ObservableCollection<TileGroup> groups;
        /// <summary>
        /// Created on first access and wired to OnGroupsCollectionChanged, so groups added or
        /// removed from outside go through the same bookkeeping.
        /// </summary>
        public ObservableCollection<TileGroup> Groups
        {
            get
            {
                if (this.groups == null)
                {
                    this.groups = new ObservableCollection<TileGroup>();
                    this.groups.CollectionChanged += this.OnGroupsCollectionChanged;
                }
                return this.groups;
            }
        }

        /// <summary>
        /// Move and Replace actions are ignored, so reordering groups that way leaves their display
        /// numbers unchanged.
        /// </summary>
        private void OnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    this.ClearGroupsDisplayIndexMap();
                    this.ClearGroupItems();
                    break;

                case NotifyCollectionChangedAction.Add:
                    this.AddNewGroup(e);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    this.RemoveGroup(e);
                    break;

                default: break;
            }
        }

        /// <summary>
        /// Items can be modified directly only when no ItemsSource is set, so a bound list keeps
        /// its items. The default group is emptied in both cases.
        /// </summary>
        private void ClearGroupItems()
        {
            if (this.ItemsSource == null && this.Items.Count != 0)
            {
                this.Items.Clear();
            }

            this.ClearDefaultGroupIfNotEmpty();
        }

        private void ClearDefaultGroupIfNotEmpty()
        {
            if (this.defaultGroup.Items.Count > 0)
            {
                this.defaultGroup.Items.Clear();
            }
        }

        /// <summary>
        /// Points each tile of an added group at that group. In an unbound list, a tile not yet in
        /// Items is first detached from any TileListPanel still holding it, since an element can
        /// have only one parent, and is then added to Items. The group is numbered after its tiles
        /// are in place.
        /// </summary>
        private void AddNewGroup(NotifyCollectionChangedEventArgs e)
        {
            foreach (var newItem in e.NewItems)
            {
                var tileGroup = newItem as TileGroup;
                if (tileGroup != null)
                {
                    foreach (var item in tileGroup.Items)
                    {
                        this.SetTileGroup(item, tileGroup);

                        if (this.ItemsSource == null && !this.Items.Contains(item) && item != null)
                        {
                            var itemPanel = item.ParentOfType<TileListPanel>();

                            if (itemPanel != null && itemPanel.Children.Contains(item))
                            {
                                itemPanel.Children.Remove(item);
                            }
                            this.Items.Add(item);
                        }
                    }

                    this.SetDisplayIndexForNewGroup(tileGroup);
                }
            }
        }

        /// <summary>
        /// Unless groups are being reordered, the group's realized tiles are also removed from
        /// Items. The removed group must still carry a DisplayIndex; a null value throws when Value
        /// is read.
        /// </summary>
        private void RemoveGroup(NotifyCollectionChangedEventArgs e)
        {
            foreach (var oldItem in e.OldItems)
            {
                var group = oldItem as TileGroup;
                if (group != null)
                {
                    if (!this.IsReordering)
                    {
                        var tilesFromOldGroup = this.RealizedTiles.Where(t => t.Group == group).ToList();
                        foreach (var tile in tilesFromOldGroup)
                        {
                            if (this.Items.Contains(tile))
                            {
                                this.Items.Remove(tile);
                            }
                        }
                    }

                    this.SetDisplayIndexForRemovedGroups(group.DisplayIndex.Value);
                }
            }
        }

        /// <summary>
        /// Data items are mapped to their tile first. GetTileForItem builds a new tile when the
        /// item is not realized yet.
        /// </summary>
        private void SetTileGroup(object item, TileGroup group)
        {
            var tile = item is Tile ? item as Tile : this.GetTileForItem(item);
            if (tile != null)
            {
                tile.Group = group;
            }
        }

        /// <summary>
        /// Numbering is switched off while groups are added one by one, then done for all of them
        /// at the end, so generated groups are numbered in view order without shifting each other.
        /// </summary>
        private void GenerateTileGroups(ReadOnlyObservableCollection<object> groupsCollection)
        {
            this.initializeAllGroupsDisplayIndices = false;

            foreach (CollectionViewGroup group in groupsCollection)
            {
                this.GenerateGroup(group);
            }

            this.InitializeGroupDisplayIndexes();
        }

        /// <summary>
        /// Tiles are collected and added to the group before the group joins Groups, so the Add
        /// handler sees a complete group.
        /// </summary>
        private void GenerateGroup(CollectionViewGroup group)
        {
            var tileGroup = new TileGroup
            {
                Header = group.Name
            };
            var autogeneratedTiles = this.PrepareAutogeneratedTilesInGroup(group.Items, tileGroup);
            foreach (var tile in autogeneratedTiles)
            {
                tileGroup.Items.Add(tile);
            }
            this.Groups.Add(tileGroup);
        }

        /// <summary>
        /// Affects only tiles with no group. The default group is added to Groups once and, if it
        /// has no number yet, takes the last position. Example: with two groups already present it
        /// becomes the third and gets 2.
        /// </summary>
        private void SetDefaultGroup(Tile tile)
        {
            if (tile.Group == null)
            {
                this.defaultGroup.Items.Add(tile);
                tile.Group = this.defaultGroup;

                if (!this.Groups.Contains(this.defaultGroup))
                {
                    this.Groups.Add(this.defaultGroup);
                }

                this.SetDefaultIndexToDefaultGroup();
            }
        }

        private void SetDefaultIndexToDefaultGroup()
        {
            if (!this.defaultGroup.DisplayIndex.HasValue)
            {
                this.defaultGroup.DisplayIndex = this.Groups.Count - 1;
            }
        }

        /// <summary>
        /// Groups are copied before Clear, so their item lists can still be emptied after the Reset
        /// handler has run.
        /// </summary>
        private void ClearTileGroups()
        {
            if (this.Groups != null && this.Groups.Count > 0)
            {
                var tempGroups = new List<TileGroup>(this.Groups);
                this.Groups.Clear();

                foreach (var group in tempGroups)
                {
                    group.Items.Clear();
                }
            }
        }

        #endregion

        #region Selection

        #region SelectionHandler

        /// <summary>
        /// Defaults to a single-selection handler. SetCurrentSelectionHandler replaces it when
        /// SelectionMode changes.
        /// </summary>
        internal SelectionHandler SelectionHandler
        {
            get
            {
                if (this.selectionHandler == null)
                {
                    this.selectionHandler = new SingleSelectionHandler(this);
                }
                return this.selectionHandler;
            }
            set
            {
                if (this.selectionHandler != value)
                {
                    this.selectionHandler = value;
                }
            }
        }

        SelectionHandler selectionHandler;

        #endregion SelectionHandler

        #region Properties

        public event SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(SelectionChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(SelectionChangedEvent, value);
            }
        }

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTileList));

        public bool CanUserSelect
        {
            get
            {
                return (bool)this.GetValue(CanUserSelectProperty);
            }
            set
            {
                this.SetValue(CanUserSelectProperty, value);
            }
        }

        public static readonly DependencyProperty CanUserSelectProperty =
            DependencyProperty.Register(
                "CanUserSelect",
                typeof(bool),
                typeof(RadTileList),
                new PropertyMetadata(true));

        public SelectionMouseButton SelectionMouseButton
        {
            get
            {
                return (SelectionMouseButton)this.GetValue(SelectionMouseButtonProperty);
            }
            set
            {
                this.SetValue(SelectionMouseButtonProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionMouseButtonProperty =
            DependencyProperty.Register(
                "SelectionMouseButton",
                typeof(SelectionMouseButton),
                typeof(RadTileList),
                new PropertyMetadata(SelectionMouseButton.Left));

        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                "SelectedItem",
                typeof(object),
                typeof(RadTileList),
                new PropertyMetadata(RadTileList.OnSelectedItemChanged));

        /// <summary>
        /// Runs the selection update first, then mirrors the new item into SelectedIndex.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var sandbox = sender as RadTileList;
            if (sandbox != null)
            {
                sandbox.OnSelectedItemChanged(e.OldValue, e.NewValue);
                sandbox.SetSelectedIndex(e.NewValue);
            }
        }

        /// <summary>
        /// Skipped when the handler refuses to begin a selection. The handler receives both the
        /// tile pair and the raw value pair. A null new value clears selection on each realized
        /// tile.
        /// </summary>
        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            bool selectionAllowed = this.SelectionHandler.BeginSelection();

            if (selectionAllowed)
            {
                Tile oldTile = this.FindTile(oldValue);
                Tile newTile = this.FindTile(newValue);

                if (newValue != null)
                {
                    this.SelectionHandler.ProcessSelectedItemChanged(oldTile, newTile);
                    this.SelectionHandler.ProcessSelectedItemChanged(oldValue, newValue);
                }
                else
                {
                    this.SelectionHandler.ClearSelectedItems(this.RealizedTiles);
                }

                this.SelectionHandler.EndSelection();
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)this.GetValue(SelectedIndexProperty);
            }
            set
            {
                this.SetValue(SelectedIndexProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register(
                "SelectedIndex",
                typeof(int),
                typeof(RadTileList),
                new PropertyMetadata(-1, RadTileList.OnSelectedIndexChanged));

        /// <summary>
        /// An index of -1, or any index while Items is empty, clears SelectedItem; other indices
        /// take the item at that position. Setting SelectedItem writes SelectedIndex back, and the
        /// property system raises no change for an unchanged value, which ends the round trip.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadTileList radTileList = sender as RadTileList;
            if (radTileList != null)
            {
                int newItemIndex = e.NewValue != null ? (int)e.NewValue : -1;
                radTileList.SelectedItem = newItemIndex > -1 && radTileList.Items.Count > 0 ? radTileList.Items[newItemIndex] : null;
            }
        }

        private ObservableCollection<object> selectedItems;
        /// <summary>
        /// Created on first access. Adding entries selects the matching tiles and removing entries
        /// unselects them. A reset is passed to the handler together with all realized tiles.
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get
            {
                if (this.selectedItems == null)
                {
                    this.selectedItems = new ObservableCollection<object>();
                    this.selectedItems.CollectionChanged += this.OnSelectedItemsCollectionChanged;
                }

                return this.selectedItems;
            }
        }

        private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var addedTiles = this.GetTilesForSelection(e.NewItems);
                SelectionHandler.SelectTiles(addedTiles);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var removedTiles = this.GetTilesForSelection(e.OldItems);
                SelectionHandler.UnselectTiles(removedTiles);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.SelectionHandler.HandleSelectedItemsReset(this.RealizedTiles);
            }
        }

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get
            {
                return (System.Windows.Controls.SelectionMode)this.GetValue(SelectionModeProperty);
            }
            set
            {
                this.SetValue(SelectionModeProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(
                "SelectionMode",
                typeof(System.Windows.Controls.SelectionMode),
                typeof(RadTileList),
                new PropertyMetadata(System.Windows.Controls.SelectionMode.Single, RadTileList.OnSelectionModeChanged));

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileList radTileList = d as RadTileList;
            if (radTileList != null)
            {
                radTileList.OnSelectionModeChanged((System.Windows.Controls.SelectionMode)e.NewValue);
            }
        }

        private void OnSelectionModeChanged(System.Windows.Controls.SelectionMode currentSelectionMode)
        {
            this.SetCurrentSelectionHandler(currentSelectionMode);
        }

        private bool canSelectMultiple;

        /// <summary>
        /// The Multiple and Extended handlers share the SelectedItems collection. Switching to
        /// Single first trims the selection down to SelectedItem using the old handler. The new
        /// handler is then seeded with the first realized tile that is still selected.
        /// </summary>
        internal void SetCurrentSelectionHandler(System.Windows.Controls.SelectionMode selectionMode)
        {
            switch (selectionMode)
            {
                case System.Windows.Controls.SelectionMode.Multiple:
                    this.SelectionHandler = new MultipleSelectionHandler(this, this.SelectedItems);
                    this.canSelectMultiple = true;
                    break;
                case System.Windows.Controls.SelectionMode.Extended:
                    this.SelectionHandler = new ExtendedSelectionHandler(this, this.SelectedItems);
                    this.canSelectMultiple = true;
                    break;
                case System.Windows.Controls.SelectionMode.Single:
                default:
                    this.HandleSelectionModeChanged();
                    this.SelectionHandler = new SingleSelectionHandler(this);
                    this.canSelectMultiple = false;

                    this.SelectionHandler.SaveSelectedTile(this.RealizedTiles.FirstOrDefault(t => t.IsSelected == true));
                    break;
            }
        }

        /// <summary>
        /// Keeps SelectedItem and clears every realized tile whose DataContext and identity differ
        /// from it. SelectedItem is then set to itself if SelectedItems listed it, or to null
        /// otherwise.
        /// </summary>
        private void HandleSelectionModeChanged()
        {
            if (this.SelectionHandler != null && this.SelectedItems.Count > 0)
            {
                bool selectionAllowed = this.SelectionHandler.BeginSelection();

                if (selectionAllowed)
                {
                    var selectedItem = this.SelectedItems.FirstOrDefault(i => i == this.SelectedItem);
                    this.SelectionHandler.ClearSelectedItems(this.RealizedTiles.Where(t => t != this.SelectedItem && t.DataContext != this.SelectedItem).ToList());
                    this.SelectedItem = selectedItem;

                    this.SelectionHandler.EndSelection();
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Releases produced by touch input are excluded for the left button; the right-button path
        /// has no such check.
        /// </summary>
        void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.CanUserSelect && this.SelectionMouseButton.HasFlag(Telerik.Windows.Controls.SelectionMouseButton.Left) && !TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                this.HandleMouseButtonUp(e);
            }
        }

        void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.CanUserSelect && this.SelectionMouseButton.HasFlag(Telerik.Windows.Controls.SelectionMouseButton.Right))
            {
                this.HandleMouseButtonUp(e);
            }
        }

        /// <summary>
        /// The source element may be a part inside a tile, so the tile is found by walking up its
        /// parents.
        /// </summary>
        private void HandleMouseButtonUp(MouseButtonEventArgs e)
        {
            Tile tile = RadTileList.GetFocusedTile(e.OriginalSource as FrameworkElement);
            this.HandleTileSelection(tile);
        }

        /// <summary>
        /// Ctrl+A selects everything only when the current handler supports multiple selection.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyboardModifiers.IsControlDown && e.Key == Key.A)
            {
                var multipleSelectionHandlerBase = this.SelectionHandler as MultipleSelectionHandlerBase;
                if (multipleSelectionHandlerBase != null)
                {
                    multipleSelectionHandlerBase.SelectAll(this.Items, this.RealizedTiles);
                }
            }
        }

        internal void OnTileTap(Tile tile)
        {
            this.HandleTileSelection(tile);
        }

        /// <summary>
        /// Does nothing for a null tile, or when the handler refuses to begin. The handler updates
        /// tile states first, and SelectedItem is adjusted afterwards.
        /// </summary>
        private void HandleTileSelection(Tile tile)
        {
            if (this.SelectionHandler != null && tile != null)
            {
                bool selectionAllowed = this.SelectionHandler.BeginSelection();

                if (selectionAllowed)
                {
                    this.SelectionHandler.Select(tile);
                    this.TrySetSelectedItem(tile);
                    this.SelectionHandler.EndSelection();
                }
            }
        }

        /// <summary>
        /// SelectedItem moves to the tile in single mode, when nothing is selected yet, when the
        /// tile is already the selected item, or on a plain click in extended mode. A Ctrl or Shift
        /// click in extended mode, or a click on another tile in multiple mode while items are
        /// selected, leaves SelectedItem where it is.
        /// </summary>
        private void TrySetSelectedItem(Tile tile)
        {
            bool isInSingleMode = !this.canSelectMultiple;
            bool hasNoSelectedItem = this.SelectedItem == null;
            bool selectedItemsAreEmpty = this.SelectedItems.Count == 0;
            bool currentTileIsAlreadySelected = (tile.DataContext == this.SelectedItem || tile == this.SelectedItem) && this.SelectedItems.Count > 0;
            bool isInExtendedModeAndCtrlNotPressed = this.SelectionHandler is ExtendedSelectionHandler && (!KeyboardModifiers.IsControlDown && !KeyboardModifiers.IsShiftDown);

            if (isInSingleMode || hasNoSelectedItem || selectedItemsAreEmpty || currentTileIsAlreadySelected || isInExtendedModeAndCtrlNotPressed)
            {
                this.SetSelectedItem(tile);
            }
        }

        /// <summary>
        /// Reacts to a tile's IsSelected changing. The handler gets the data item for a bound list,
        /// or the tile itself otherwise, and SelectedItem follows the tile.
        /// </summary>
        internal void HandledIsSelectedChanged(Tile tile)
        {
            bool selectionAllowed = this.SelectionHandler.BeginSelection();

            if (selectionAllowed)
            {
                this.SelectionHandler.ProcessIsSelectedChanged(tile, this.IsDataBound ? this.GetDataItem(tile) : tile);
                this.SetSelectedItem(tile);

                this.SelectionHandler.EndSelection();
            }
        }

        /// <summary>
        /// A selected tile becomes SelectedItem, as its data item when the list is bound. For a
        /// deselected tile, SelectedItem falls back to the last entry of SelectedItems. When that
        /// list is empty and the tile was the selected item, SelectedItem becomes null.
        /// </summary>
        private void SetSelectedItem(Tile tile)
        {
            if (tile != null && tile.IsSelected)
            {
                this.SelectedItem = this.IsDataBound ? this.GetDataItem(tile) : tile;
            }
            else
            {
                if (this.SelectedItems.Count > 0)
                {
                    this.SelectedItem = this.SelectedItems.LastOrDefault();
                }
                else if (tile == this.SelectedItem || this.GetDataItem(tile) == this.SelectedItem)
                {
                    this.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// A null item leaves SelectedIndex unchanged, and an item not in Items sets it to -1.
        /// </summary>
        private void SetSelectedIndex(object newItem)
        {
            if (newItem != null)
            {
                int index = this.Items.IndexOf(newItem);
                this.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Acts only when SelectionMode is Multiple or Extended.
        /// </summary>
        public void SelectAll()
        {
            if (this.SelectionHandler != null && this.canSelectMultiple)
            {
                (this.SelectionHandler as MultipleSelectionHandlerBase).SelectAll(this.Items, this.RealizedTiles);
            }
        }

        /// <summary>
        /// Clearing raises a Reset, which the handler applies to all realized tiles.
        /// </summary>
        public void UnselectAll()
        {
            this.SelectedItems.Clear();
        }

        internal object GetDataItem(Tile container)
        {
            if (container != null)
            {
                if (this.RealizedItems != null && this.RealizedItems.ContainsValue(container))
                {
                    var kvp = this.RealizedItems.FirstOrDefault(k => k.Value == container);

                    return kvp.Key;
                }
                else
                {
                    var dataItem = this.ItemContainerGenerator.ItemFromContainer(container);
                    if (dataItem != DependencyProperty.UnsetValue)
                    {
                        return dataItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The generator is asked first, and RealizedItems is the fallback. Items found in neither
        /// give null.
        /// </summary>
        internal object GetContainerForItem(object dataItem)
        {
            var container = this.ItemContainerGenerator.ContainerFromItem(dataItem);
            if (container != null)
            {
                return container;
            }
            else
            {
                if (this.RealizedItems != null && this.RealizedItems.ContainsKey(dataItem))
                {
                    var tile = this.RealizedItems[dataItem];

                    return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Lazy. When the list holds any Tile, only the Tile entries are yielded. Otherwise each
        /// data item is mapped to its container, which yields null for items without a realized
        /// tile.
        /// </summary>
        private IEnumerable<Tile> GetTilesForSelection(IList list)
        {
            var tiles = list.OfType<Tile>();
            if (tiles != null && tiles.Count() > 0)
            {
                foreach (var source in tiles)
                {
                    yield return source;
                }
            }
            else
            {
                foreach (var source1 in list)
                {
                    yield return this.GetContainerForItem(source1) as Tile;
                }
            }
        }

        /// <summary>
        /// Brings a newly realized tile in line with SelectedIndex, and makes it SelectedItem when
        /// it ends up selected.
        /// </summary>
        private void SynchronizeSelection(Tile tile, int index)
        {
            this.UpdateTileSelectedState(tile, index);

            if (tile.IsSelected)
            {
                this.SetSelectedItem(tile);
            }
        }

        /// <summary>
        /// Only ever selects: the tile at SelectedIndex is marked selected, and other tiles are
        /// left as they are.
        /// </summary>
        internal void UpdateTileSelectedState(Tile tile, int i)
        {
            if (this.SelectedIndex == i)
            {
                tile.IsSelected = true;
            }
        }

        /// <summary>
        /// A Tile value is its own tile; any other value is looked up as an item.
        /// </summary>
        private Tile FindTile(object value)
        {
            if (value != null)
            {
                var tileFromValue = value as Tile;
                if (tileFromValue != null)
                {
                    return tileFromValue;
                }
                return this.GetContainerForItem(value) as Tile;
            }

            return null;
        }

        private static Tile GetFocusedTile(FrameworkElement focusedElement)
        {
            Tile item = focusedElement as Tile;

            if (item != null)
            {
                return item;
            }

            return focusedElement.ParentOfType<Tile>();
        }

        #endregion Selection

        #region Dependency Properties

        public bool AutoGenerateTile
        {
            get
            {
                return (bool)this.GetValue(AutoGenerateTileProperty);
            }
            set
            {
                this.SetValue(AutoGenerateTileProperty, value);
            }
        }

        /// <summary>
        /// When false, added items get no realized tile, and a bound list is not regenerated on
        /// reset.
        /// </summary>
        public static readonly DependencyProperty AutoGenerateTileProperty =
                    DependencyProperty.Register(
                        "AutoGenerateTile",
                        typeof(bool),
                        typeof(RadTileList),
                        new PropertyMetadata(true));

        public DataTemplate GroupTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(RadTileList.GroupTemplateProperty);
            }
            set
            {
                this.SetValue(RadTileList.GroupTemplateProperty, value);
            }
        }

        public static readonly DependencyProperty GroupTemplateProperty =
                    DependencyProperty.Register(
                        "GroupTemplate",
                        typeof(DataTemplate),
                        typeof(RadTileList),
                        new PropertyMetadata(null));

        public GridLength GroupHeaderHeight
        {
            get
            {
                return (GridLength)this.GetValue(RadTileList.GroupHeaderHeightProperty);
            }
            set
            {
                this.SetValue(RadTileList.GroupHeaderHeightProperty, value);
            }
        }

        public static readonly DependencyProperty GroupHeaderHeightProperty =
                    DependencyProperty.Register(
                        "GroupHeaderHeight",
                        typeof(GridLength),
                        typeof(RadTileList),
                        new PropertyMetadata(new GridLength(25), OnGroupHeaderHeightPropertyChanged));

        private static void OnGroupHeaderHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileList.InvalidateState(d);
        }

        public Visibility GroupHeaderVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RadTileList.GroupHeaderVisibilityProperty);
            }
            set
            {
                this.SetValue(RadTileList.GroupHeaderVisibilityProperty, value);
            }
        }

        public static readonly DependencyProperty GroupHeaderVisibilityProperty =
                    DependencyProperty.Register(
                        "GroupHeaderVisibility",
                        typeof(Visibility),
                        typeof(RadTileList),
                        new PropertyMetadata(Visibility.Visible));

        public double GroupOffset
        {
            get
            {
                return (double)this.GetValue(RadTileList.GroupOffsetProperty);
            }
            set
            {
                this.SetValue(RadTileList.GroupOffsetProperty, value);
            }
        }

        public static readonly DependencyProperty GroupOffsetProperty = DependencyPropertyExtensions.Register(
                        "GroupOffset",
                        typeof(double),
                        typeof(RadTileList),
                        new PropertyMetadata(50d, OnGroupOffsetPropertyChanged, OnGroupOffsetCoerced));

        private static void OnGroupOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileList.InvalidateState(d);
        }

        private static object OnGroupOffsetCoerced(DependencyObject d, object baseValue)
        {
            var value = (double)baseValue;

            // Negative offsets are stored as 0, so -10 becomes 0.
            return value >= 0 ? value : 0;
        }

        /// <summary>
        /// Changes that affect group spacing remeasure and rearrange the items panel, but only when
        /// that panel is a TileListGroupPanel.
        /// </summary>
        private static void InvalidateState(DependencyObject d)
        {
            var tileList = d as RadTileList;
            if (tileList != null)
            {
                var panel = tileList.GetItemsPanel<TileListGroupPanel>();

                if (panel != null)
                {
                    panel.InvalidateMeasure();
                    panel.InvalidateArrange();
                }
            }
        }

        public object PanoramaBackground
        {
            get
            {
                return this.GetValue(RadTileList.PanoramaBackgroundProperty);
            }
            set
            {
                this.SetValue(RadTileList.PanoramaBackgroundProperty, value);
            }
        }

        public static readonly DependencyProperty PanoramaBackgroundProperty =
                    DependencyProperty.Register(
                        "PanoramaBackground",
                        typeof(object),
                        typeof(RadTileList),
                        new PropertyMetadata(null));

        private readonly double panoramaFactor = 0.1;
        ContentControl panoramaBackgroundContentControl;

        /// <summary>
        /// Looks up the named template part; without it, the panorama effect is skipped.
        /// </summary>
        private void InitializePanoramaBackground()
        {
            this.panoramaBackgroundContentControl = this.GetTemplateChild("PART_PanoramaBackground") as ContentControl;
        }

        /// <summary>
        /// The background moves at a tenth of the scroll distance and in the opposite direction, so
        /// an offset of 500 gives X = -50. The transform is created once and then reused.
        /// </summary>
        internal void OnHorizontalOffsetChanged(double horizontalOffset)
        {
            if (this.panoramaBackgroundContentControl != null)
            {
                var transform = this.panoramaBackgroundContentControl.RenderTransform as TranslateTransform;
                if (transform == null)
                {
                    transform = new TranslateTransform();
                    this.panoramaBackgroundContentControl.RenderTransform = transform;
                }

                transform.X = horizontalOffset * -this.panoramaFactor;
            }
        }

        public double TilePlaceHolderSide
        {
            get
            {
                return (double)this.GetValue(RadTileList.TilePlaceHolderSideProperty);
            }
            set
            {
                this.SetValue(RadTileList.TilePlaceHolderSideProperty, value);
            }
        }

        /// <summary>
        /// Side length of one grid slot, 160 by default. CalculateRowCount divides the available
        /// height by it, and tile positions are multiples of it.
        /// </summary>
        public static readonly DependencyProperty TilePlaceHolderSideProperty =
                    DependencyProperty.Register(
                        "TilePlaceHolderSide",
                        typeof(double),
                        typeof(RadTileList),
                        new PropertyMetadata(160d));

        public TileReorderMode TileReorderMode
        {
            get
            {
                return (TileReorderMode)this.GetValue(RadTileList.TileReorderModeProperty);
            }
            set
            {
                this.SetValue(RadTileList.TileReorderModeProperty, value);
            }
        }

        /// <summary>
        /// When Disabled, a vertical swipe neither moves nor drags a tile.
        /// </summary>
        public static readonly DependencyProperty TileReorderModeProperty =
                    DependencyProperty.Register(
                        "TileReorderMode",
                        typeof(TileReorderMode),
                        typeof(RadTileList),
                        new PropertyMetadata(TileReorderMode.BetweenGroups));

        public VerticalAlignment VerticalTilesAlignment
        {
            get
            {
                return (VerticalAlignment)this.GetValue(VerticalTilesAlignmentProperty);
            }
            set
            {
                this.SetValue(VerticalTilesAlignmentProperty, value);
            }
        }

        public static readonly DependencyProperty VerticalTilesAlignmentProperty =
                    DependencyProperty.Register(
                        "VerticalTilesAlignment",
                        typeof(VerticalAlignment),
                        typeof(RadTileList),
                        new PropertyMetadata(VerticalAlignment.Center, OnVerticalTilesAlignmentPropertyChanged));

        /// <summary>
        /// Alignment changes reset the group panel's layout state rather than just invalidating it.
        /// </summary>
        private static void OnVerticalTilesAlignmentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tileList = d as RadTileList;
            if (tileList != null)
            {
                var panel = tileList.GetItemsPanel<TileListGroupPanel>();

                if (panel != null)
                {
                    panel.ResetState();
                }
            }
        }

        #endregion Dependency Properties

        #region Events

        public event EventHandler<AutoGeneratingTileEventArgs> AutoGeneratingTile;

        /// <summary>
        /// Handlers may set Cancel to keep the tile from being realized.
        /// </summary>
        internal void OnAutoGeneratingTile(AutoGeneratingTileEventArgs e)
        {
            if (this.AutoGeneratingTile != null)
            {
                this.AutoGeneratingTile(this, e);
            }
        }

        #endregion Events

        static RadTileList()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTileList), new FrameworkPropertyMetadata(typeof(RadTileList)));
        }

        /// <summary>
        /// Touch and input handlers are attached in Loaded and removed in Unloaded, so a control
        /// taken out of the tree stops receiving them.
        /// </summary>
        public RadTileList()
        {
            TelerikLicense.Verify(this);

            this.Loaded += this.OnLoaded;
            this.Unloaded += this.OnUnloaded;
        }

        /// <summary>
        /// Removing before adding keeps repeated Loaded events from attaching the handlers twice.
        /// The new delegates match the old ones because delegate equality compares target and
        /// method.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.InitializeTouch();

            this.UnsubscribeFromEvents();
            this.SubscribeToEvents();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CleanUpTouch();

            this.UnsubscribeFromEvents();
        }

        /// <summary>
        /// handledEventsToo is true, so mouse and key events already handled by tiles still reach
        /// selection.
        /// </summary>
        private void SubscribeToEvents()
        {
            this.AddHandler(KeyDownEvent, new KeyEventHandler(this.OnKeyDown), true);
            this.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnMouseLeftButtonUp), true);
            this.AddHandler(MouseRightButtonUpEvent, new MouseButtonEventHandler(this.OnMouseRightButtonUp), true);
        }

        private void UnsubscribeFromEvents()
        {
            this.RemoveHandler(KeyDownEvent, new KeyEventHandler(this.OnKeyDown));
            this.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnMouseLeftButtonUp));
            this.RemoveHandler(MouseRightButtonUpEvent, new MouseButtonEventHandler(this.OnMouseRightButtonUp));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadTileList));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.InitializePanoramaBackground();
        }

        #region Item/Tile Container

        private Dictionary<object, Tile> realizedItems;
        /// <summary>
        /// Maps each data item, or a Tile used as its own item, to its tile. GetDataItem searches
        /// it in reverse.
        /// </summary>
        internal Dictionary<object, Tile> RealizedItems
        {
            get
            {
                if (this.realizedItems == null)
                {
                    this.realizedItems = new Dictionary<object, Tile>();
                }

                return this.realizedItems;
            }
        }

        private List<Tile> realizedTiles;
        /// <summary>
        /// Realized tiles in the order they were added. Positions in this list are the tile indices
        /// stored in DisplayIndexes.
        /// </summary>
        internal List<Tile> RealizedTiles
        {
            get
            {
                if (this.realizedTiles == null)
                {
                    this.realizedTiles = new List<Tile>();
                }

                return this.realizedTiles;
            }
        }

        internal bool IsDataBound { get { return this.ItemsSource != null; } }

        /// <summary>
        /// Tiles placed directly in Items serve as their own containers; any other item gets a new
        /// Tile.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is Tile);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new Tile();
        }

        /// <summary>
        /// Containers made by the generator are recorded in RealizedItems too, so both creation
        /// paths are looked up the same way.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var newTile = element as Tile;
            this.InsertInRealizedItems(item, newTile);
        }

        /// <summary>
        /// Returns the realized tile for a known item. Otherwise it builds a new tile with the item
        /// as content and data context, applies the template and style selectors, and listens for
        /// property changes. The handler is removed before it is added, so it is attached once. The
        /// new tile is not stored in RealizedItems; callers do that.
        /// </summary>
        internal Tile GetTileForItem(object item)
        {
            if (!this.RealizedItems.ContainsKey(item))
            {
                Tile newTile = this.GetContainerForItemOverride() as Tile;
                newTile.DataContext = item;
                newTile.Content = item;
                this.ApplyCustomStyleAndTemplate(item, newTile);

                var p = item as INotifyPropertyChanged;
                if (p != null)
                {
                    p.PropertyChanged -= this.OnInpcItemPropertyChanged;
                    p.PropertyChanged += this.OnInpcItemPropertyChanged;
                }

                return newTile;
            }

            return this.RealizedItems[item];
        }

        /// <summary>
        /// Any property change on a realized item re-runs the template and style selectors, whose
        /// choice may depend on the changed value.
        /// </summary>
        private void OnInpcItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Tile tile;
            this.RealizedItems.TryGetValue(sender, out tile);

            if (tile != null)
            {
                this.ApplyCustomStyleAndTemplate(sender, tile);
            }
        }

        private void ApplyCustomStyleAndTemplate(object item, Tile tile)
        {
            this.ApplyCustomTemplate(item, tile);
            this.ApplyCustomStyle(item, tile);
        }

        /// <summary>
        /// A selector returning null keeps the tile's current style.
        /// </summary>
        private void ApplyCustomStyle(object dataItem, Tile tile)
        {
            if (this.ItemContainerStyleSelector != null)
            {
                var style = this.ItemContainerStyleSelector.SelectStyle(dataItem, tile);
                if (style != null)
                {
                    tile.Style = style;
                }
            }
        }

        /// <summary>
        /// ItemTemplate takes precedence over ItemTemplateSelector. With neither set, the tile's
        /// ContentTemplate becomes null.
        /// </summary>
        private void ApplyCustomTemplate(object dataItem, Tile tile)
        {
            if (this.ItemTemplate == null && this.ItemTemplateSelector != null)
            {
                var template = this.ItemTemplateSelector.SelectTemplate(dataItem, tile);
                tile.ContentTemplate = template;
            }
            else
            {
                tile.ContentTemplate = this.ItemTemplate;
            }
        }

        private void ProcessItemPropertyChanged(object sender)
        {
            var tile = this.GetTileForItem(sender);
            if (tile != null)
            {
                this.ApplyCustomStyleAndTemplate(sender, tile);
            }
        }

        /// <summary>
        /// Reapplies templates to each current item, looking up each container by its item.
        /// </summary>
        protected override void OnItemTemplateSelectorChanged(DataTemplateSelector oldItemTemplateSelector,
            DataTemplateSelector newItemTemplateSelector)
        {
            this.UpdateTilesTemplates();
        }

        private void UpdateTilesTemplates()
        {
            if (this.Items.Count > 0)
            {
                foreach (var item in this.Items)
                {
                    this.PrepareContainerForItemOverride(this.GetContainerForItem(item) as Tile, item);
                }
            }
        }

        /// <summary>
        /// A null selector clears local styles, so tiles fall back to their default style.
        /// </summary>
        protected override void OnItemContainerStyleSelectorChanged(StyleSelector oldItemContainerStyleSelector,
            StyleSelector newItemContainerStyleSelector)
        {
            if (newItemContainerStyleSelector != null)
            {
                this.UpdateTilesStyle();
            }
            else
            {
                this.ResetTilesStyle();
            }
        }

        private void UpdateTilesStyle()
        {
            if (this.Items.Count > 0)
            {
                foreach (var item in this.Items)
                {
                    this.ApplyCustomStyle(item, this.GetContainerForItem(item) as Tile);
                }
            }
        }

        private void ResetTilesStyle()
        {
            if (this.Items.Count > 0)
            {
                foreach (var item in this.Items)
                {
                    this.ResetTileStyle(item);
                }
            }
        }

        /// <summary>
        /// The local Style is cleared before the container is prepared again.
        /// </summary>
        private void ResetTileStyle(object item)
        {
            var tile = this.GetContainerForItem(item) as Tile;

            tile.ClearValue(FrameworkElement.StyleProperty);
            this.PrepareContainerForItemOverride(tile, item);
        }

        #endregion Item/Tile Container

        #region Manage Preparing/Clearing Tiles

        /// <summary>
        /// Base handling runs first, so Items reflects the change before tiles are updated. Move
        /// and Replace are not handled here.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    this.ResetItemsOnItemsChanged();
                    break;
                case NotifyCollectionChangedAction.Add:
                    this.AddNewItem(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RemoveItem(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// An empty item list resets all state. An unbound list only synchronizes and numbers the
        /// tiles it already contains. A bound list regenerates all tiles, unless generation is off
        /// or a group-description change is in progress.
        /// </summary>
        private void ResetItemsOnItemsChanged()
        {
            if (this.ShouldResetState())
            {
                this.ResetState();
            }
            else
            {
                if (this.ItemsSource == null)
                {
                    this.PrepareTiles();
                    return;
                }

                if (this.ShouldResetState())
                {
                    this.ResetState();
                }

                if (this.AutoGenerateTile && !this.suspendItemsReset)
                {
                    this.AutoGenerateTiles();
                }
            }
        }

        /// <summary>
        /// Starts from a clean state. It then builds groups from the view's groups, or tiles
        /// straight from the items, and numbers the tiles if any were realized.
        /// </summary>
        private void AutoGenerateTiles()
        {
            this.ResetState();

            if (this.SourceIsGrouped())
            {
                this.GenerateTileGroups(this.Items.Groups);
            }
            else
            {
                this.PrepareAutogeneratedTiles();
            }

            if (RealizedTiles.Count > 0)
            {
                this.InitializeDisplayIndexes();
            }
        }

        private bool SourceIsGrouped()
        {
            return this.Items.Groups != null && this.Items.Groups.Count > 0;
        }

        private bool ShouldResetState()
        {
            return this.Items.Count == 0;
        }

        /// <summary>
        /// Each item gets a tile, which the AutoGeneratingTile event can cancel. Cancelled tiles
        /// are neither realized nor given a group. Accepted tiles are realized and synchronized
        /// using their position in Items.
        /// </summary>
        private void PrepareAutogeneratedTiles()
        {
            foreach (var item in this.Items)
            {
                var newTile = item is Tile ? item as Tile : this.GetTileForItem(item);

                if (newTile != null)
                {
                    var eArgs = new AutoGeneratingTileEventArgs(newTile);
                    this.OnAutoGeneratingTile(eArgs);

                    if (this.AutoGenerateTile && !eArgs.Cancel)
                    {
                        this.InsertInRealizedItems(item, newTile);
                        this.SynchronizeElementsStates(this.Items.IndexOf(item), newTile);
                    }
                }
            }
        }

        /// <summary>
        /// Works like PrepareAutogeneratedTiles, but the group is set on each tile before the event
        /// fires. The accepted tiles are returned for the caller to add to the group.
        /// </summary>
        private List<Tile> PrepareAutogeneratedTilesInGroup(IEnumerable<object> items, TileGroup group)
        {
            var autogeneratedTiles = new List<Tile>();
            foreach (var item in items)
            {
                var newTile = item is Tile ? item as Tile : this.GetTileForItem(item);

                if (newTile != null)
                {
                    this.SetTileGroup(newTile, group);

                    var eArgs = new AutoGeneratingTileEventArgs(newTile);
                    this.OnAutoGeneratingTile(eArgs);
                    if (this.AutoGenerateTile && !eArgs.Cancel)
                    {
                        autogeneratedTiles.Add(newTile);
                        this.InsertInRealizedItems(item, newTile);
                        this.SynchronizeElementsStates(this.Items.IndexOf(item), newTile);
                    }
                }
            }

            return autogeneratedTiles;
        }

        /// <summary>
        /// The first tile recorded for an item is kept; later ones are not stored.
        /// </summary>
        private void InsertInRealizedItems(object item, Tile newTile)
        {
            if (!this.RealizedItems.ContainsKey(item))
            {
                this.RealizedItems.Add(item, newTile);
            }
        }

        /// <summary>
        /// Entries that are not tiles are skipped on this unbound path.
        /// </summary>
        private void PrepareTiles()
        {
            foreach (var item in this.Items)
            {
                var tile = item as Tile;
                if (tile != null)
                {
                    this.SynchronizeElementsStates(this.Items.IndexOf(item), tile);
                }
            }

            this.InitializeDisplayIndexes();
        }

        /// <summary>
        /// Records the tile as realized, gives it the default group if it has none, and applies
        /// SelectedIndex to it.
        /// </summary>
        internal void SynchronizeElementsStates(int index, Tile tile)
        {
            this.UpdateTileListInfo(tile);
            this.UpdateTileState(tile, index);
        }

        private void UpdateTileState(Tile tile, int index)
        {
            this.SetDefaultGroup(tile);
            this.SynchronizeSelection(tile, index);
        }

        private void UpdateTileListInfo(Tile tile)
        {
            if (tile != null && !this.RealizedTiles.Contains(tile))
            {
                this.RealizedTiles.Add(tile);
                this.SetMinRowsCount(tile);
            }
        }

        /// <summary>
        /// Each new item's tile goes through the AutoGeneratingTile event. An accepted tile joins
        /// its view group before SetDefaultGroup runs, so only ungrouped tiles land in the default
        /// group. If the display map is not built yet, the full numbering runs. Otherwise the tile
        /// is inserted into the existing order at e.NewStartingIndex.
        /// </summary>
        private void AddNewItem(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (var item in e.NewItems)
                {
                    var newTile = item is Tile ? item as Tile : this.GetTileForItem(item);

                    var eArgs = new AutoGeneratingTileEventArgs(newTile);
                    this.OnAutoGeneratingTile(eArgs);
                    if (this.AutoGenerateTile && !eArgs.Cancel)
                    {
                        this.InsertInGroup(item, newTile);
                        this.SynchronizeElementsStates(this.Items.IndexOf(item), newTile);

                        this.InsertInRealizedItems(item, newTile);

                        if (!this.DisplayIndexesCreated)
                        {
                            this.InitializeDisplayIndexes();
                        }
                        else
                        {
                            this.SetDisplayIndexForNewTile(newTile, e.NewStartingIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a TileGroup named after the view group and adds the tile to it. The group joins
        /// Groups last, so the Add handler numbers a group that already holds its tile.
        /// </summary>
        private void GenerateNewGroup(CollectionViewGroup group, Tile tile, object item)
        {
            var newTileGroup = new TileGroup
            {
                Header = group.Name
            };

            tile.Group = newTileGroup;
            newTileGroup.Items.Add(tile);
            this.SynchronizeElementsStates(this.Items.IndexOf(item), tile);

            this.Groups.Add(newTileGroup);
        }

        /// <summary>
        /// Each removed item's tile is detached from its group and from both realized collections,
        /// and its property-change handler is removed. Display numbers are then closed up from
        /// e.OldStartingIndex.
        /// </summary>
        private void RemoveItem(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                foreach (var item in e.OldItems)
                {
                    var tile = item is Tile ? item as Tile : this.GetTileForItem(item);
                    var oldGroup = tile.Group;

                    if (oldGroup != null && oldGroup.Items.Contains(tile))
                    {
                        oldGroup.Items.Remove(tile);
                    }

                    if (this.RealizedTiles.Contains(tile))
                    {
                        this.RealizedTiles.Remove(tile);
                    }

                    if (this.RealizedItems.ContainsKey(item))
                    {
                        this.RealizedItems.Remove(item);
                    }
                    this.UnsubscribeFromCurrentInpcItemPropertyChanged(item);

                    this.SetDisplayIndexForRemovedTiles(e.OldStartingIndex);
                }
            }
        }

        /// <summary>
        /// Order matters here. Handlers are removed while RealizedItems still lists the items.
        /// RealizedTiles is emptied before DisplayIndexes is read, so the getter finds no tiles and
        /// does not rebuild the map that is being cleared.
        /// </summary>
        private void ResetState()
        {
            this.ResetRowsValues();

            this.UnsubscribeFromInpcItemPropertyChanged();

            this.RealizedItems.Clear();
            this.RealizedTiles.Clear();

            this.DisplayIndexes.Clear();
            this.DisplayIndexesCreated = false;

            this.ClearGroupsDisplayIndexMap();
            this.ClearTileGroups();
        }

        private void UnsubscribeFromInpcItemPropertyChanged()
        {
            if (this.RealizedItems.Count > 0)
            {
                foreach (var kvp in this.RealizedItems)
                {
                    this.UnsubscribeFromCurrentInpcItemPropertyChanged(kvp.Key);
                }
            }
        }

        private void UnsubscribeFromCurrentInpcItemPropertyChanged(object item)
        {
            var p = item as INotifyPropertyChanged;
            if (p != null)
            {
                p.PropertyChanged -= this.OnInpcItemPropertyChanged;
            }
        }

        #endregion Manage Preparing/Clearing Tiles

        internal string CachedAutomationId
        {
            get { return this.cachedAutomationId; }
            set { this.cachedAutomationId = value; }
        }

        private string cachedAutomationId;

        /// <summary>
        /// Caches the automation id whenever a peer is requested. Disabled mode gives no peer,
        /// framework-only mode gives the base peer, and any other mode gives the tile list's own
        /// peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            this.CachedAutomationId = AutomationProperties.GetAutomationId(this);
            switch ((Telerik.Windows.Automation.Peers.AutomationMode)AutomationManager.AutomationMode)
            {
                case Telerik.Windows.Automation.Peers.AutomationMode.Disabled:
                    return null;
                case Telerik.Windows.Automation.Peers.AutomationMode.FrameworkOnly:
                    return base.OnCreateAutomationPeer();
            }

            return new RadTileListAutomationPeer(this);
        }
    }
}
