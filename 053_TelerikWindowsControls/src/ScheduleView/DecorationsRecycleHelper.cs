/*
 * Pools HighlightItem decorations across layout passes in three lists: displayed, recycled (still
 * visible) and fully recycled (collapsed). Items move from displayed to recycled, either all at
 * once or only the mouse-over and selection ones. FullyRecycleDecorationRectangles then moves them
 * on to fully recycled. GetRecycledDecorationItem prefers the recycled list and makes a collapsed
 * item visible again only when that list is empty. A taken item is counted as displayed only after
 * it is passed to Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView
{
    internal class DecorationsRecycleHelper
    {
        public DecorationsRecycleHelper()
        {
        }

        internal bool HasRecycledItems
        {
            get
            {
                return this.recycledDecorationRectangles.Count > 0 ||
                       this.fullyRecycledDecorationRectangles.Count > 0;
            }
        }

        internal void Add(HighlightItem item)
        {
            this.decorationRectangles.Add(item);
        }

        internal void ArrangeDecorations()
        {
            foreach (HighlightItem item in this.decorationRectangles)
            {
                item.Arrange(item.CalculatedRect);
            }
        }

        /// <summary>
        /// Each displayed item is measured at the size of its precomputed CalculatedRect, and
        /// ArrangeDecorations later places it at that same rect.
        /// </summary>
        internal void MeasureDecorations()
        {
            for (int i = 0; i < this.decorationRectangles.Count; i++)
            {
                HighlightItem item = this.decorationRectangles[i];
                var rect = item.CalculatedRect;
                item.Measure(new System.Windows.Size(rect.Width, rect.Height));
            }
        }

        internal void RecycleDecorationRectangles()
        {
            foreach (HighlightItem item in this.decorationRectangles)
            {
                this.recycledDecorationRectangles.Add(item);
            }

            this.decorationRectangles.Clear();
        }

        internal void RecycleMouseOverAndSelectionDecorationRectangles()
        {
            // The matching items are copied into a separate list first, because removing them from
            // decorationRectangles while enumerating it would throw.
            List<HighlightItem> itemsToRecycle = decorationRectangles
                .Where(i => i.Type == HighlightItemType.MouseOver || i.Type == HighlightItemType.Selection)
                .ToList();

            foreach (var item in itemsToRecycle)
            {
                this.decorationRectangles.Remove(item);
                this.recycledDecorationRectangles.Add(item);
            }
        }

        internal void FullyRecycleDecorationRectangles()
        {
            foreach (HighlightItem item in this.recycledDecorationRectangles)
            {
                this.fullyRecycledDecorationRectangles.Add(item);
                item.Visibility = System.Windows.Visibility.Collapsed;
            }

            this.recycledDecorationRectangles.Clear();
        }

        /// <summary>
        /// Returns null when both pools are empty; removing index 0 shifts the remaining items of
        /// that list each time.
        /// </summary>
        internal HighlightItem GetRecycledDecorationItem()
        {
            HighlightItem item = null;
            if (this.recycledDecorationRectangles.Count > 0)
            {
                item = this.recycledDecorationRectangles[0];
                this.recycledDecorationRectangles.RemoveAt(0);
            }
            else if (this.fullyRecycledDecorationRectangles.Count > 0)
            {
                item = this.fullyRecycledDecorationRectangles[0];
                this.fullyRecycledDecorationRectangles.RemoveAt(0);
                item.Visibility = System.Windows.Visibility.Visible;
            }

            return item;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's changes affect what is measured,
        /// arranged and recycled.
        /// </summary>
        internal List<HighlightItem> GetDisplayedRectangles()
        {
            return this.decorationRectangles;
        }

        private List<HighlightItem> decorationRectangles = new List<HighlightItem>();

        private List<HighlightItem> recycledDecorationRectangles = new List<HighlightItem>();

        private List<HighlightItem> fullyRecycledDecorationRectangles = new List<HighlightItem>();
    }
}
