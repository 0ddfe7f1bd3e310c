/*
 * Extension methods that treat a CellRegion as a rectangle of grid cells with inclusive Right and
 * Bottom edges. They cover point and region containment, overlap, merging, subtraction, one-step
 * shifting and clipping to the owner's column and item counts. Combine repeats CanCombine's checks
 * in the same order, so a pair that CanCombine accepts is merged by Combine rather than turned
 * into Empty. Remove first cuts the removed region down to the overlap and then hands it to
 * Complement. Complement's four private helpers append the top, left, right and bottom leftover
 * strips, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Controls.GridView.Selection
{
    internal static class CellRegionExtensions
    {
        /// <summary>
        /// Maps a row-major offset inside the region to a grid location. The column is Left plus
        /// the offset mod Width, and the row is Top plus the offset divided by Width. For Left 2,
        /// Top 5, Width 3, offset 7 gives column 3, row 7. Offsets outside 0..Size-1 give a
        /// location whose row and column are both -1.
        /// </summary>
        public static CellLocation ToLocation(this CellRegion region, int index)
        {
            var result = new CellLocation(-1, -1);

            if (region.Contains(index))
            {
                result.ColumnIndex = region.Left + (index % region.Width);
                result.RowIndex = region.Top + index / region.Width;
            }

            return result;
        }

        /// <summary>
        /// Offset test used by ToLocation: valid offsets run from 0 to Size - 1, and negatives are
        /// rejected.
        /// </summary>
        public static bool Contains(this CellRegion region, int index)
        {
            return index >= 0 && index < region.Size;
        }

        /// <summary>
        /// All four edges are inclusive, so a cell on Right or Bottom counts as inside. An empty
        /// region contains no cell.
        /// </summary>
        public static bool Contains(this CellRegion region, CellLocation cellLocation)
        {
            if (region.IsEmpty)
            {
                return false;
            }

            return region.Left <= cellLocation.ColumnIndex && cellLocation.ColumnIndex <= region.Right &&
                   region.Top <= cellLocation.RowIndex && cellLocation.RowIndex <= region.Bottom;
        }

		public static bool ContainsColumn(this CellRegion region, int columnIndex)
		{
			return region.Left <= columnIndex && columnIndex <= region.Right;
		}

        /// <summary>
        /// Tests edges only, with no emptiness check. Equal regions contain each other, which lets
        /// Combine return the first one unchanged.
        /// </summary>
        public static bool Contains(this CellRegion region, CellRegion region2)
        {
            return region.Left <= region2.Left && region.Right >= region2.Right &&
                   region.Top <= region2.Top && region.Bottom >= region2.Bottom;
        }

        /// <summary>
        /// Because edges are inclusive, regions that share a single border row or column intersect.
        /// Regions that only sit side by side (Right 3 next to Left 4) do not.
        /// </summary>
        public static bool Intersects(this CellRegion region, CellRegion region2)
        {
            if (region.IsEmpty || region2.IsEmpty)
            {
                return false;
            }
            return region.Left <= region2.Right && region.Right >= region2.Left &&
                   region.Top <= region2.Bottom && region.Bottom >= region2.Top;
        }

        /// <summary>
        /// The overlap keeps the larger Left/Top and the smaller Right/Bottom; for example, columns
        /// 0..3 with 2..5 give 2..3. No overlap yields CellRegion.Empty.
        /// </summary>
        public static CellRegion Intersection(this CellRegion region, CellRegion region2)
        {
            if (region.Intersects(region2))
            {
                int left = Math.Max(region.Left, region2.Left);
                int top = Math.Max(region.Top, region2.Top);
                int right = Math.Min(region.Right, region2.Right);
                int bottom = Math.Min(region.Bottom, region2.Bottom);

                return CellRegion.CreateFromPoints(left, top, right, bottom);
            }

            return CellRegion.Empty;
        }

        /// <summary>
        /// True only when at least one empty column separates the two spans. It compares the width
        /// spanned from the leftmost Left to the rightmost Right with the sum of the two widths.
        /// Left 0 Width 2 and Left 2 Width 3 span 5 columns against a sum of 5, so adjacent regions
        /// are not disjoint and can be merged. Moving the second region to Left 3 spans 6 &gt; 5,
        /// which is disjoint.
        /// </summary>
        public static bool IsDisjointHorizontally(this CellRegion region, CellRegion region2)
        {
            int indexOfLeftRegion = (region.Left < region2.Left) ?
                                    region.Left : region2.Left;

            int indexOfRightRegion = (region.Right > region2.Right) ?
                                     region.Right : region2.Right;

            int cumulatedWidth = region.Width + region2.Width;
            int distance = indexOfRightRegion - indexOfLeftRegion + 1;

            return distance > cumulatedWidth;
        }

        /// <summary>
        /// Vertical counterpart of IsDisjointHorizontally: rows that touch or overlap are not
        /// disjoint.
        /// </summary>
        public static bool IsDisjointVertically(this CellRegion region, CellRegion region2)
        {
            int indexOfTopRegion = (region.Top < region2.Top) ?
                                   region.Top : region2.Top;

            int indexOfBottomRegion = (region.Bottom > region2.Bottom) ?
                                      region.Bottom : region2.Bottom;

            int cumulatedHeight = region.Height + region2.Height;
            int distance = indexOfBottomRegion - indexOfTopRegion + 1;

            return distance > cumulatedHeight;
        }

        /// <summary>
        /// Same column span (same Left and Width), so stacking the regions vertically can still
        /// form a rectangle.
        /// </summary>
        public static bool ShareHorizontalDimension(this CellRegion region, CellRegion region2)
        {
            return region.Left == region2.Left && region.Width == region2.Width;
        }

        /// <summary>
        /// Same row span, which is the precondition for merging the regions side by side.
        /// </summary>
        public static bool ShareVerticalDimension(this CellRegion region, CellRegion region2)
        {
            return region.Top == region2.Top && region.Height == region2.Height;
        }

        /// <summary>
        /// True when the union of the two regions is itself a rectangle. That holds when one
        /// contains the other, when they share a column span and touch or overlap vertically, or
        /// when they share a row span and touch or overlap horizontally.
        /// </summary>
        public static bool CanCombine(this CellRegion region, CellRegion region2)
        {
            if (region.Contains(region2) || region2.Contains(region))
            {
                return true;
            }

            if (region.ShareHorizontalDimension(region2) && !region.IsDisjointVertically(region2))
            {
                return true;
            }

            if (region.ShareVerticalDimension(region2) && !region.IsDisjointHorizontally(region2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the same checks as CanCombine, in the same order. Pairs that CanCombine rejects
        /// come back as CellRegion.Empty, so a caller that skips CanCombine must check for Empty.
        /// </summary>
        public static CellRegion Combine(this CellRegion region, CellRegion region2)
        {
            if (region.Contains(region2))
            {
                return region;
            }

            if (region2.Contains(region))
            {
                return region2;
            }

            if (region.ShareHorizontalDimension(region2) && !region.IsDisjointVertically(region2))
            {
                // The columns are shared, so the union only stretches the rows, from the smaller
                // Top to the larger Bottom.
                int top = Math.Min(region.Top, region2.Top);
                int bottom = Math.Max(region.Bottom, region2.Bottom);

                return CellRegion.CreateFromPoints(region.Left, top, region.Right, bottom);
            }

            if (region.ShareVerticalDimension(region2) && !region.IsDisjointHorizontally(region2))
            {
                int left = Math.Min(region.Left, region2.Left);
                int right = Math.Max(region.Right, region2.Right);

                return CellRegion.CreateFromPoints(left, region.Top, right, region.Bottom);
            }

            return CellRegion.Empty;
        }


        /// <summary>
        /// Splits the part of region that lies outside region2 into up to four non-overlapping
        /// rectangles. The top and bottom strips span the full width of region. The left and right
        /// strips cover only the rows both regions share, so no cell is listed twice. Example: a
        /// 4x4 region at 0,0 minus a 2x2 at 1,1 gives top 4x1, left 1x2, right 1x2 and bottom 4x1,
        /// twelve cells in all. With no overlap, or when region2 covers region, the list is empty
        /// rather than holding region itself.
        /// </summary>
        public static IList<CellRegion> Complement(this CellRegion region, CellRegion region2)
        {
            var result = new List<CellRegion>();

            if (region.Intersects(region2) && !region2.Contains(region))
            {
                GetTopComplement(region, region2, result);
                GetLeftComplement(region, region2, result);
                GetRightComplemet(region, region2, result);
                GetBottomComplement(region, region2, result);
            }

            return result;
        }

        /// <summary>
        /// Removal applies only when the regions overlap; sharing a border row or column counts as
        /// overlap.
        /// </summary>
        public static bool CanRemove(this CellRegion region, CellRegion region2)
        {
            if (region.Intersects(region2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cuts region2 down to the overlap before taking the complement, so a removal that sticks
        /// out past region still leaves the correct strips. No overlap, or a removal that covers
        /// all of region, gives an empty list.
        /// </summary>
        public static IList<CellRegion> Remove(this CellRegion region, CellRegion region2)
        {
            CellRegion intersectionWith2 = region.Intersection(region2);

            if (!intersectionWith2.IsEmpty)
            {
                return region.Complement(intersectionWith2);
            }

            return Enumerable.Empty<CellRegion>().ToList();
        }

        /// <summary>
        /// Passes the region straight to Complement without first cutting it down to the overlap,
        /// as Remove does.
        /// </summary>
        public static IList<CellRegion> RemoveIntersectingRegion(this CellRegion region, CellRegion intersectingRegion)
        {
            return region.Complement(intersectingRegion);
        }

        /// <summary>
        /// Moves the region up one row but stops at row 0, where it returns the region unchanged.
        /// ShiftDown and ShiftRight have no upper bound; only ClipVertically and ClipHorizontally
        /// limit the far edges.
        /// </summary>
        public static CellRegion ShiftUp(this CellRegion region)
        {
            if (region.Top == 0)
            {
                return region;
            }

            return new CellRegion(region.Left, region.Top - 1, region.Width, region.Height);
        }

        public static CellRegion ShiftDown(this CellRegion region)
        {
            return new CellRegion(region.Left, region.Top + 1, region.Width, region.Height);
        }

        public static CellRegion ShiftLeft(this CellRegion region)
        {
            if (region.Left == 0)
            {
                return region;
            }

            return new CellRegion(region.Left - 1, region.Top, region.Width, region.Height);
        }

        public static CellRegion ShiftRight(this CellRegion region)
        {
            return new CellRegion(region.Left + 1, region.Top, region.Width, region.Height);
        }

        /// <summary>
        /// Requires a non-negative origin and at least one column and one row. A region with a
        /// negative index or a zero size fails.
        /// </summary>
        public static bool IsValid(this CellRegion region)
        {
            return region.Left >= 0 && region.Top >= 0 && region.Width > 0 && region.Height > 0;
        }

        /// <summary>
        /// Pulls Right back to the last column index, Columns.Count - 1, when it runs past it; with
        /// 5 columns, a Right of 7 becomes 4. A null collection, or a region already inside, leaves
        /// the region as is. Only the far edge is clipped; Left is not checked.
        /// </summary>
        public static CellRegion ClipHorizontally(this CellRegion region, CellInfoCollection collection)
        {
            if (collection != null)
            {
                int maxCellIndex = collection.Owner.Columns.Count - 1;
                bool needToClip = region.Right > maxCellIndex;
                if (needToClip)
                {
                    region.Right = maxCellIndex;
                }
            }

            return region;
        }

        /// <summary>
        /// Same as ClipHorizontally but for rows, bounded by the owner's Items.Count - 1.
        /// </summary>
        public static CellRegion ClipVertically(this CellRegion region, CellInfoCollection collection)
        {
            if (collection != null)
            {
                int maxCellIndex = collection.Owner.Items.Count - 1;
                bool needToClip = region.Bottom > maxCellIndex;
                if (needToClip)
                {
                    region.Bottom = maxCellIndex;
                }
            }

            return region;
        }

        /// <summary>
        /// Full-width strip from the row after region2's Bottom down to region's Bottom; for
        /// example, Bottom 5 against 3 gives rows 4..5, height 2.
        /// </summary>
        private static void GetBottomComplement(CellRegion region, CellRegion region2, IList<CellRegion> complementRegions)
        {
            if (region.Bottom > region2.Bottom)
            {
                complementRegions.Add(new CellRegion(region.Left, region2.Bottom + 1, region.Width, region.Bottom - region2.Bottom));
            }
        }

        /// <summary>
        /// Strip to the right of region2, from its Right + 1 to region's Right, limited to the rows
        /// both regions share; Right 3 against 2 gives width 1.
        /// </summary>
        private static void GetRightComplemet(CellRegion region, CellRegion region2, IList<CellRegion> complementRegions)
        {
            if (region.Right > region2.Right)
            {
                int top = Math.Max(region.Top, region2.Top);
                int bottom = Math.Min(region.Bottom, region2.Bottom);

                complementRegions.Add(new CellRegion(region2.Right + 1, top, region.Right - region2.Right, bottom - top + 1));
            }
        }

        /// <summary>
        /// Strip from region's Left up to the column before region2's Left, over the shared rows
        /// only.
        /// </summary>
        private static void GetLeftComplement(CellRegion region, CellRegion region2, IList<CellRegion> complementRegions)
        {
            if (region.Left < region2.Left)
            {
                int top = Math.Max(region.Top, region2.Top);
                int bottom = Math.Min(region.Bottom, region2.Bottom);

                complementRegions.Add(new CellRegion(region.Left, top, region2.Left - region.Left, bottom - top + 1));
            }
        }

        /// <summary>
        /// Full-width strip from region's Top to the row above region2's Top. It is taken first and
        /// covers the corners, which is why the left and right strips stay within the shared rows.
        /// </summary>
        private static void GetTopComplement(CellRegion region, CellRegion region2, IList<CellRegion> complementRegions)
        {
            if (region.Top < region2.Top)
            {
                complementRegions.Add(new CellRegion(region.Left, region.Top, region.Width, region2.Top - region.Top));
            }
        }
    }
}
