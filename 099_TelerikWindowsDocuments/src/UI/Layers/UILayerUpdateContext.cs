using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// This class encapsulates any useful information that can be used by the
    /// <see cref="IUILayer.UpdateUIViewPort"/> method.
    /// </summary>
    public class UILayerUpdateContext
    {
        /// <summary>
        /// Built lazily on first request, then reused for the lifetime of this context. The context
        /// is therefore tied to one viewport.
        /// </summary>
        private List<LayoutBox> visibleBoxes;
        private List<FloatingBlockLayoutBox> floatingBlockBoxes;

        /// <summary>
        /// Gets the value of the scroll offset that is the distance between the left side of the ScrollViewer viewport and the left side of the content.
        /// </summary>
        public PointF ViewOffset { get; private set; }

        /// <summary>
        /// Gets the rectangle that is an intersection of the ViewOffset and the viewport.
        /// </summary>
        public RectangleF ViewPort { get; private set; }
            
        /// <summary>
        /// Gets the document mapping object.
        /// </summary>
        public IUILayerContainer Presenter { get; private set; }

        internal ObjectPool ObjectPool { get; private set; }

        internal UIProviderRegistry UIRegistry { get; private set; }

        /// <summary>
        /// Gets the section layout box.
        /// </summary>
        public SectionLayoutBox CurrentSectionBox { get; private set; }

        /// <summary>
        /// [for internal use only] - Whether to filter the floating blocks with the <see cref="UILayerUpdateContext.ViewPort"/>.
        /// </summary>
        public bool FilterFloatingBlocksWithViewPort { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UILayerUpdateContext"/> class.
        /// </summary>
        /// <param name="viewOffset">The scroll offset.</param>
        /// <param name="viewPort">The viewport rectangle.</param>
        /// <param name="presenter">The presenter.</param>
        /// <param name="currentSection">The current section layout box.</param>
        public UILayerUpdateContext(PointF? viewOffset, RectangleF viewPort, IUILayerContainer presenter, SectionLayoutBox currentSection)
        {
            // With no explicit offset, the viewport's own location is used as the scroll offset.
            if (viewOffset != null)
            {
                this.ViewOffset = viewOffset.Value;
            }
            else
            {
                this.ViewOffset = viewPort.Location;
            }

            this.ViewPort = viewPort;
            this.Presenter = presenter;
            this.UIRegistry = presenter.Owner.GetUIProviderRegistry();
            this.ObjectPool = this.UIRegistry.ObjectPool;
            this.CurrentSectionBox = currentSection;
        }

        /// <summary>
        /// Lists the visible layout boxes.
        /// </summary>
        /// <returns>The list with the visible layout boxes.</returns>
        public IEnumerable<LayoutBox> GetVisibleLayoutBoxes()
        {
            if (this.visibleBoxes == null)
            {
                this.visibleBoxes = new List<LayoutBox>();
                // The walk starts from an empty parent rectangle, so the root's local bounds are
                // treated as absolute.
                this.CollectVisibleBoxes(this.Presenter.Owner.Document.DocumentLayoutBox, RectangleF.Empty);
            }

            return this.visibleBoxes;
        }

        /// <summary>
        /// Lists the visible layout boxes of the given type.
        /// </summary>
        /// <typeparam name="T">The type to filter by. Any type that can be included in the layout system.</typeparam>
        /// <returns>The enumerable list with the visible layout boxes of the given type.</returns>
        public IEnumerable<T> GetVisibleLayoutBoxes<T>() where T : LayoutBox
        {
            return this.GetVisibleLayoutBoxes()
                       .Where(box => box is T)
                       .Select(box => (T)box);
        }

        /// <summary>
        /// Lists the visible layout boxes of the given type by using the given filter.
        /// </summary>
        /// <typeparam name="T">The type to filter by. Any type that can be included in the layout system.</typeparam>
        /// <param name="filter">The domain specific filter.</param>
        /// <returns>The enumerable list with the visible layout boxes of the given type and filter.</returns>
        public IEnumerable<T> GetVisibleLayoutBoxes<T>(Predicate<T> filter) where T : LayoutBox
        {
            // The filter runs only on boxes already known to be of type T.
            return this.GetVisibleLayoutBoxes()
                       .Where(box => box is T && filter(((T)box)))
                       .Select(box => (T)box);
        }

        /// <summary>
        /// Lists the visible text layout boxes. The formatting symbols
        /// other than <see cref="FormattingSymbols.Tab"/> are not returned.
        /// </summary>
        /// <returns>The list with the visible text layout boxes.</returns>
        public IEnumerable<SpanLayoutBox> GetVisibleTextLayoutBoxes()
        {
            return this.GetVisibleLayoutBoxes<SpanLayoutBox>(this.SpanBoxFormattingSymbolsFilter);
        }

        private bool SpanBoxFormattingSymbolsFilter(SpanLayoutBox box)
        {
            FormattingSymbolLayoutBox symbolBox = box as FormattingSymbolLayoutBox;

            // Line-ending and break symbols are skipped, while tab symbols and all other symbols
            // are kept. Callers such as the underline layer therefore never see paragraph or
            // line-break marks.
            return symbolBox == null || !UILayerUpdateContext.FORMATTING_SYMBOLS_TO_SKIP.Contains(symbolBox.FormattingSymbol);
        }

        /// <summary>
        /// A box's absolute bounds are its local bounds offset by the parent's absolute bounds.
        /// Cloned boxes are the exception: they use their own bounding rectangle.
        /// </summary>
        private void CollectVisibleBoxes(LayoutBox layoutBox, RectangleF parentBounds)
        {
            var boundingRectangle = GetControlBoundingRectangle(layoutBox, parentBounds);

            bool visible = boundingRectangle.IntersectsWith(this.ViewPort);

            if (visible)
            {
                this.visibleBoxes.Add(layoutBox);
            }

            // Header rows that repeat on a continued (non-first) part of a top-level table are not
            // child boxes, so they are walked separately using the table's bounds.
            if (layoutBox.IsContainerBox && 
                !layoutBox.IsFirstBox &&
                layoutBox is TableLayoutBox)
            {
                TableLayoutBox tableBox = (TableLayoutBox)layoutBox;
                if (!tableBox.AssociatedTable.IsNestedTable)
                {
                    // repeating header rows are not included in the regular table, we need to get them from the table
                    // for each repeating (cloned) table row

                    IEnumerable<TableRowLayoutBox> repeatingHeaders = tableBox.GetRepeatOnEveryPageTableRowLayoutBoxesCloned();
                    foreach (TableRowLayoutBox headerBox in repeatingHeaders)
                    {
                        this.CollectVisibleBoxes(headerBox, boundingRectangle);
                    }
                }
            }

            // Children of a box that bounds them can only be visible if the box itself is.
            // Otherwise the children are checked regardless, since they may overflow.
            if (!layoutBox.BoundsChildBoxes || visible)
            {
                foreach (var childBox in layoutBox.ChildLayoutBoxes)
                {
                    this.CollectVisibleBoxes(childBox, boundingRectangle);
                }
            }
        }

        /// <summary>
        /// Lists the visible floating blocks.
        /// </summary>
        /// <returns>The list with the visible floating blocks.</returns>
        public IEnumerable<FloatingBlockLayoutBox> GetVisibleFloatingBlocks()
        {
            // Lazily built and cached, like the visible boxes list. A later change to
            // FilterFloatingBlocksWithViewPort has no effect once this list is built.
            if (this.floatingBlockBoxes == null)
            {
                this.floatingBlockBoxes = new List<FloatingBlockLayoutBox>();
                this.CollectFloatingBlocksBoxes();
            }

            return this.floatingBlockBoxes;
        }

        private void CollectFloatingBlocksBoxes()
        {
            if (this.FilterFloatingBlocksWithViewPort)
            {
                // Viewport filtering searches the whole document. Otherwise every floating block
                // of the current section is taken, whether visible or not.
                this.CollectVisibleFloatingBlocksBoxes(this.Presenter.Owner.Document.DocumentLayoutBox, RectangleF.Empty);
            }
            else
            {
                this.CollectSectionFloatingBlocksBoxes(this.CurrentSectionBox);
            }

            // Cloned floating blocks are added in both modes, and only when visible.
            this.CollectVisibleClonedFloatingBlockBoxes(this.Presenter.Owner.Document.DocumentLayoutBox, RectangleF.Empty);
        }

        private void CollectVisibleFloatingBlocksBoxes(LayoutBox layoutBox, RectangleF parentBounds)
        {
            var boundingRectangle = GetControlBoundingRectangle(layoutBox, parentBounds);

            bool visible = boundingRectangle.IntersectsWith(this.ViewPort);

            if (visible && (layoutBox is FloatingBlockLayoutBox))
            {
                this.floatingBlockBoxes.Add((FloatingBlockLayoutBox)layoutBox);
            }

            if (!layoutBox.BoundsChildBoxes || visible)
            {
                foreach (var childBox in layoutBox.ChildLayoutBoxes)
                {
                    this.CollectVisibleFloatingBlocksBoxes(childBox, boundingRectangle);
                }
            }
        }

        private void CollectSectionFloatingBlocksBoxes(LayoutBox layoutBox)
        {
            // CurrentSectionBox may be null. In that case no section blocks are collected.
            if (layoutBox == null)
            {
                return;
            }

            if (layoutBox is FloatingBlockLayoutBox)
            {
                this.floatingBlockBoxes.Add((FloatingBlockLayoutBox)layoutBox);
            }

            foreach (var childBox in layoutBox.ChildLayoutBoxes)
            {
                this.CollectSectionFloatingBlocksBoxes(childBox);
            }
        }

        private void CollectVisibleClonedFloatingBlockBoxes(LayoutBox layoutBox, RectangleF parentBounds)
        {
            var boundingRectangle = GetControlBoundingRectangle(layoutBox, parentBounds);

            bool visible = boundingRectangle.IntersectsWith(this.ViewPort);

            if (visible && layoutBox.IsClone && layoutBox is FloatingBlockLayoutBox)
            {
                this.floatingBlockBoxes.Add((FloatingBlockLayoutBox)layoutBox);
            }

            if (layoutBox.IsContainerBox &&
                !layoutBox.IsFirstBox &&
                layoutBox is TableLayoutBox)
            {
                TableLayoutBox tableBox = (TableLayoutBox)layoutBox;

                if (!tableBox.AssociatedTable.IsNestedTable)
                {
                    // repeating header rows are not included in the regular table, we need to get them from the table
                    // for each repeating (cloned) table row

                    IEnumerable<TableRowLayoutBox> repeatingHeaders = tableBox.GetRepeatOnEveryPageTableRowLayoutBoxesCloned();
                    foreach (TableRowLayoutBox headerBox in repeatingHeaders)
                    {
                        this.CollectVisibleClonedFloatingBlockBoxes(headerBox, boundingRectangle);
                    }
                }
            }

            if (!layoutBox.BoundsChildBoxes || visible)
            {
                foreach (var childBox in layoutBox.ChildLayoutBoxes)
                {
                    this.CollectVisibleClonedFloatingBlockBoxes(childBox, boundingRectangle);
                }
            }
        }

        private static RectangleF GetControlBoundingRectangle(LayoutBox layoutBox, RectangleF parentBounds)
        {
            RectangleF localBoundingRectangle = layoutBox.LocalBoundingRectangle;

            var location = new PointF(parentBounds.Left + localBoundingRectangle.Left,
                                       parentBounds.Top + localBoundingRectangle.Top);
            // Cloned boxes keep their own absolute rectangle and ignore the parent offset.
            var boundingRectangle = layoutBox.IsClone ? layoutBox.BoundingRectangle : new RectangleF(location, localBoundingRectangle.Size);
            return boundingRectangle;
        }

        internal static readonly HashSet<FormattingSymbols> FORMATTING_SYMBOLS_TO_SKIP = new HashSet<FormattingSymbols>
            {
                FormattingSymbols.Enter,
                FormattingSymbols.LineBreak,
                FormattingSymbols.VerticalTab,
                FormattingSymbols.PageBreak
            };
    }
}
