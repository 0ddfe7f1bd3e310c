/*
 * Draws the time ruler lines behind appointments, together with highlight rectangles for special,
 * read-only, selected and mouse-over slots and, on the view's main panel, a current-time
 * indicator. MeasureOverride takes the view's TimeRulerHelper, computes the visible date range and
 * has a RecycleHelper realize TimeRulerLine containers for it. It then measures those lines and
 * rebuilds every decoration. ArrangeOverride places each line at the pixel offset of its tick and
 * the indicator at the current time, then arranges the decorations. Decorations live in a separate
 * DecorationsRecycleHelper, so selection and mouse-over can be refreshed without regenerating line
 * containers. ScheduleView must be set before layout, and arrange relies on the helper cached
 * during measure.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.Windows.Controls.ScheduleView;
    using Telerik.Windows.Controls.ScheduleView.Snapping;

    /// <summary>
    /// Represents a panel that holds appointment rectangles. It arranges the appointments internally.
    /// </summary>
    public class TimeRulerLinesPanel : Panel
    {
        /// <summary>
        /// Identifies the Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(TimeRulerLinesPanel),
            new FrameworkPropertyMetadata(ScheduleViewBase.DefaultOrientation));

        /// <summary>
        /// Identifies the PixelLength dependency property.
        /// </summary>
        public static readonly DependencyProperty PixelLengthProperty =
            DependencyProperty.Register("PixelLength", typeof(TimeSpan), typeof(TimeRulerLinesPanel),
            new FrameworkPropertyMetadata(OnPixelLengthChanged));

        /// <summary>
        /// Created on the first measure that has a view and an active view definition. Until then
        /// it stays null, and Reset is a no-op.
        /// </summary>
        private RecycleHelper<TimeRulerLine> itemsRecycleHelper;
        /// <summary>
        /// Refreshed from ScheduleView.Helper on each measure, and read by ArrangeOverride when
        /// computing offsets.
        /// </summary>
        private ScheduleViewBase.TimeRulerHelper timeRulerHelper;
        private DecorationsRecycleHelper decorationsRecycleHelper;
        /// <summary>
        /// Non-null only while this panel hosts the indicator; measure creates it and removes it as
        /// conditions change.
        /// </summary>
        private CurrentTimeIndicator currentTimeIndicator;

        /// <summary>
        /// Gets or sets value that determines the layout - horizontal or vertical.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetValue(OrientationProperty);
            }
            set
            {
                this.SetValue(OrientationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets value that determines the pixel length.
        /// </summary>
        public TimeSpan PixelLength
        {
            get
            {
                return (TimeSpan)this.GetValue(PixelLengthProperty);
            }
            set
            {
                this.SetValue(PixelLengthProperty, value);
            }
        }

        internal ScheduleViewBase ScheduleView { get; set; }

        /// <summary>
        /// Created lazily, so every decoration path shares one pool.
        /// </summary>
        private DecorationsRecycleHelper DecorationsRecycleHelper
        {
            get
            {
                if (this.decorationsRecycleHelper == null)
                {
                    this.decorationsRecycleHelper = new DecorationsRecycleHelper();
                }
                return this.decorationsRecycleHelper;
            }
        }

        /// <summary>
        /// Called by TimeRulerHelper.InitializeRecycleHelpers when containers must be regenerated.
        /// </summary>
        internal void Reset()
        {
            if (this.itemsRecycleHelper != null)
            {
                this.itemsRecycleHelper.Reset();
            }
        }

        /// <summary>
        /// Auxiliary method, used when DragDrop should poll for potential context menu.
        /// </summary>
        internal HighlightItem GetHighlightItem(IDecorationBlock block)
        {
            // Matches against the DataContext assigned in PrepareHighlightItem, and returns null
            // when no displayed rectangle holds an equal block.
            return this.DecorationsRecycleHelper.GetDisplayedRectangles().FirstOrDefault(h => block.Equals(h.DataContext));
        }

        //When recycling mode is off the currently displayed items contain the data which needs to be displayed in any state
        //(when the View is scrolled only the items that fit in the height or width are generated,
        //which means that this list would not contain the items that need to be displayed.
        //
        //This is a problem because currently the background decorator ( SpecialSlots, Selection and MouseOver ) rectangles are kept in this list
        //and when the view is scrolled and the screen should be reset with background decorators,
        // ( which have nothing to do with the virtualization) currently the generated date items are recycled and new items are generated.
        //
        //Therefore the date and appointment item recycling should be kept separate from the generatetd decorator recycling.
        // Recycle - generate new - measure - arrange
        internal void RefreshMouseOverAndSelectionDecorations()
        {
            // Only the mouse-over and selection rectangles go back to the pool, so special-slot
            // highlights keep their items. The newly prepared ones reuse pooled items before
            // creating new ones.
            this.DecorationsRecycleHelper.RecycleMouseOverAndSelectionDecorationRectangles();
            this.PrepareMouseOverAndSelectionDecorations();
            // Pooled items not picked up again are fully recycled. Measure and arrange are then
            // called directly on the decorations, so they are laid out without a full panel
            // measure.
            this.DecorationsRecycleHelper.FullyRecycleDecorationRectangles();
            this.DecorationsRecycleHelper.MeasureDecorations();
            this.DecorationsRecycleHelper.ArrangeDecorations();
        }

        internal void RefreshCurrentTimeIndicator(double offset)
        {
            // Does nothing unless this panel currently hosts an indicator.
            if (this.currentTimeIndicator != null)
            {
                this.currentTimeIndicator.Refresh(offset);
            }
        }

        #region Methods

        /// <summary>
        /// Passed to the recycler as its prepare callback, so each realized line gets its style and
        /// template from its tick data.
        /// </summary>
        protected virtual void PrepareItem(TimeRulerItemBase item)
        {
            this.ScheduleView.ApplyTickItemStyle(item, item.Data);
            this.ScheduleView.UpdateTimeRulerItemTemplate(item);
        }

        protected TimeRulerLine CreateItem()
        {
            TimeRulerLine item = new TimeRulerLine();
            // Lines are excluded from hit testing so that pointer input reaches the elements
            // behind them.
            item.IsHitTestVisible = false;
            return item;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Without a view or an active view definition there is nothing to lay out, so the base
            // measure is used.
            if (this.ScheduleView == null || this.ScheduleView.ActiveViewDefinitionInternal == null)
            {
                return base.MeasureOverride(availableSize);
            }
            this.timeRulerHelper = this.ScheduleView.Helper;

            double itemHeight = 0d;
            double itemWidth = 0d;
            // The grouping flag and tick list are only passed on creation, while orientation is
            // reassigned on every measure below.
            if (this.itemsRecycleHelper == null)
            {
                this.itemsRecycleHelper = new RecycleHelper<TimeRulerLine>(
                    this.InternalChildren,
                    this.timeRulerHelper.Ticks,
                    this.ScheduleView.EffectiveOrientation,
                    this.ScheduleView.IsGroupedByDate,
                    this.PrepareItem,
                    this.CreateItem);
            }

            bool isHorizontal = this.ScheduleView.EffectiveOrientation == Orientation.Horizontal;
            double availableLength = isHorizontal ? availableSize.Width : availableSize.Height;
            // Inside a container that gives unbounded space, the view's own available size is used
            // instead. For example, an infinite height on a vertical view becomes the view's
            // AvailableSize.Height.
            if (double.IsInfinity(availableLength))
            {
                availableLength = isHorizontal ? this.ScheduleView.AvailableSize.Width : this.ScheduleView.AvailableSize.Height;
            }

            IDateSpan range = this.ScheduleView.Helper.CalculateDateRange(availableLength);
            this.itemsRecycleHelper.Orientation = this.ScheduleView.EffectiveOrientation;
            // The recycler realizes lines for the ticks that the index tree places between range
            // start and end.
            this.itemsRecycleHelper.PrepareItems(
                this.timeRulerHelper.TickIndexTree,
                range.Start,
                range.End);

            // Only the view's main time ruler panel hosts the current-time indicator, and only
            // when the indicator is not kept to the time ruler area.
            if (this.ScheduleView.ShouldDisplayCurrentTimeIndicator()
                && this.ScheduleView.ScheduleViewTimeRulerLinesPanel == this
                && this.ScheduleView.CurrentTimeIndicatorLocation != CurrentTimeIndicatorLocation.TimeRulerArea)
            {
                // The indicator is created once and added as a child; it is kept until the
                // conditions above stop holding.
                if (this.currentTimeIndicator == null)
                {
                    this.currentTimeIndicator
                        = this.ScheduleView.CreateCurrentTimeIndicator(CurrentTimeIndicatorLocation.AppointmentsArea);
                    this.InternalChildren.Add(this.currentTimeIndicator);
                }

                this.currentTimeIndicator.Orientation = this.Orientation;
            }
            else if (this.currentTimeIndicator != null)
            {
                this.Children.Remove(this.currentTimeIndicator);
                this.currentTimeIndicator = null;
            }

            // Only lines and the indicator are measured here. itemHeight and itemWidth end up as
            // the last visible line's desired size.
            foreach (UIElement child in this.InternalChildren)
            {
                // NOTE: The items are measured here,
                // Their measure is not called anywhere else
                if (child is TimeRulerLine && child.Visibility == Visibility.Visible)
                {
                    child.Measure(availableSize);
                    itemHeight = child.DesiredSize.Height;
                    itemWidth = child.DesiredSize.Width;
                }

                if (child is CurrentTimeIndicator)
                {
                    // The indicator gets an unbounded size so it reports its natural size.
                    // PrepareRect later fits it to the panel.
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }
            }

            // Runs after measuring so that containers left unused by PrepareItems are fully
            // recycled.
            this.itemsRecycleHelper.FullyRecycleContainers();

            // Every decoration is rebuilt on every measure, because special slots, selection and
            // mouse-over may all have changed.
            this.PrepareAllDecorations();

            this.DecorationsRecycleHelper.MeasureDecorations();

            // Along the time axis the size is the appointment panel length, and across it the
            // line's desired extent, both clamped to the available size. Example: horizontal,
            // length 2400, line height 40, available 800×600 gives 800×40.
            Size finalSize = new Size(isHorizontal ? this.ScheduleView.GetAppointmentPanelLength() : itemWidth,
                isHorizontal ? itemHeight : this.ScheduleView.GetAppointmentPanelLength());

            finalSize.Width = Math.Min(finalSize.Width, availableSize.Width);
            finalSize.Height = Math.Min(finalSize.Height, availableSize.Height);

            return finalSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.ScheduleView == null)
            {
                return base.ArrangeOverride(finalSize);
            }
            //In ShouldRefreshScheduleViewAgain we check whether it is necessary to refresh
            //both horizontal and vertical panels ( this.ScheduleView.ScheduleViewTimeRulerLinesPanel )
            //when this.InvalidatingOnMouseOver is set to true.
            if (this.ScheduleView.InvalidatingOnMouseOver)
            {
                this.ScheduleView.InvalidatingOnMouseOver = false;
            }
            // Clipping to the final size keeps lines and decorations that are placed beyond the
            // panel from being drawn.
            this.Clip = new RectangleGeometry() { Rect = new Rect(new Point(), finalSize) };
            Rect finalRect = new Rect();
            double offset = 0;

            bool isHorizontal = this.ScheduleView.EffectiveOrientation == Orientation.Horizontal;
            foreach (UIElement child in this.Children)
            {
                offset = 0d;
                TimeRulerLine ruler = child as TimeRulerLine;
                CurrentTimeIndicator indicator = child as CurrentTimeIndicator;
                if (ruler != null || indicator != null)
                {
                    if (ruler != null)
                    {
                        var data = ruler.Data;
                        // A tick's start offset from the index tree is shifted by AdjustOffset for
                        // day rounding, then converted to pixels.
                        offset = this.timeRulerHelper.ConvertOffsetToPixels(this.timeRulerHelper.AdjustOffset(this.timeRulerHelper.GetStartOffset(data), data.DateTime.TimeOfDay));

                        // A horizontal line sits at X = offset and spans the full height; a
                        // vertical one sits at Y = offset and spans the full width.
                        if (isHorizontal)
                        {
                            finalRect.X = offset;
                            finalRect.Y = 0d;
                            finalRect.Width = ruler.DesiredSize.Width;
                            finalRect.Height = finalSize.Height;
                        }
                        else
                        {
                            finalRect.X = 0d;
                            finalRect.Y = offset;
                            finalRect.Height = ruler.DesiredSize.Height;
                            finalRect.Width = finalSize.Width;
                        }
                    }
                    else if (indicator != null)
                    {
                        DateTime now = DateTime.Now;
                        // The indicator maps the current time through the positioning helper to
                        // find its place in the index tree. AdjustOffset is not applied to it.
                        DateTime timeToCompareWithIndexTree = this.ScheduleView.PositioningHelper.GetTimeToCompareWithIndexTree(now);
                        offset = this.timeRulerHelper.ConvertOffsetToPixels(this.timeRulerHelper.GetStartOffset(timeToCompareWithIndexTree));

                        double durationInPixels = this.ScheduleView.Helper.GetDurationInPixels(this.ScheduleView.EffectiveTicksPerPixel);

                        // This is the exact position to place the indicator in.
                        finalRect = indicator.PrepareRect(offset, 0d, finalSize, isHorizontal, durationInPixels);
                    }

                    // Highlight items are skipped here, because DecorationsRecycleHelper arranges
                    // them.
                    child.Arrange(finalRect);
                }
            }

            this.DecorationsRecycleHelper.ArrangeDecorations();

            return finalSize;
        }

        /// <summary>
        /// A new pixel length changes every offset, so the panel is remeasured.
        /// </summary>
        private static void OnPixelLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TimeRulerLinesPanel).InvalidateMeasure();
        }

        private void PrepareAllDecorations()
        {
           // Every decoration goes back to the pool first, then special slots, selection and
           // mouse-over are prepared in that order. Items left unused are fully recycled
           // afterwards.
           this.DecorationsRecycleHelper.RecycleDecorationRectangles();
            this.ScheduleView.SafetyPrepareActionForBlocks(
                () => this.ScheduleView.GetSpecialSlots().SelectMany(this.ScheduleView.GetDecorationBlocksForSlot),
                this.PrepareSpecialItem);

            this.PrepareMouseOverAndSelectionDecorations();

            this.DecorationsRecycleHelper.FullyRecycleDecorationRectangles();
        }

        private void PrepareMouseOverAndSelectionDecorations()
        {
            // Selection and mouse-over rectangles are prepared only while the view has a slot for
            // them.
            if (this.ScheduleView.SelectedSlot != null)
            {
                this.ScheduleView.SafetyPrepareActionForBlocks(this.GetSelectionRectangles, this.PrepareSelectionItem);
            }

            if (this.ScheduleView.MouseOverSlot != null)
            {
                this.ScheduleView.SafetyPrepareActionForBlocks(this.GetMouseOverRectangles, this.PrepareMouseOverItem);
            }
        }

        private IEnumerable<IDecorationBlock> GetMouseOverRectangles()
        {
            return this.ScheduleView.GetDecorationBlocksForSlot(this.ScheduleView.MouseOverSlot);
        }

        private IEnumerable<IDecorationBlock> GetSelectionRectangles()
        {
            return this.ScheduleView.GetDecorationBlocksForSlot(this.ScheduleView.SelectedSlot);
        }

        /// <summary>
        /// Reuses a pooled item when one exists. Otherwise a new non-hit-testable item is created
        /// and added to the children once, and later reuse avoids adding it again.
        /// </summary>
        private void PrepareHighlightItem(IDecorationBlock block, GroupHeader groupHeader, HighlightItemType type)
        {
            if (this.ScheduleView == null)
            {
                return;
            }  
            HighlightItem highlightItem;

            if (this.DecorationsRecycleHelper.HasRecycledItems)
            {
                highlightItem = this.DecorationsRecycleHelper.GetRecycledDecorationItem();
            }
            else
            {
                highlightItem = new HighlightItem();
                highlightItem.IsHitTestVisible = false;
                this.InternalChildren.Add(highlightItem);
            }

            Style style = null;

            switch (type)
            {
                case HighlightItemType.Special:
                case HighlightItemType.ReadOnly:
                    // Special and read-only items share the style selector; without a selector the
                    // style stays null.
                    if (this.ScheduleView.SpecialSlotStyleSelector != null)
                    {
                        style = this.ScheduleView.SpecialSlotStyleSelector.SelectStyle(block.Slot, highlightItem, this.ScheduleView.ActiveViewDefinitionInternal);
                    }
                    break;
                case HighlightItemType.Selection:
                    style = this.ScheduleView.SelectionHighlightStyle;
                    break;
                case HighlightItemType.MouseOver:
                    style = this.ScheduleView.MouseOverHighlightStyle;
                    break;
            }

            ScheduleViewBase.EnsureElementStyle(highlightItem, style);

            highlightItem.Type = type;
            highlightItem.DataContext = block;
            // The rectangle is computed for this block under its group header, so one slot can
            // yield one rectangle per group.
            highlightItem.CalculatedRect = this.ScheduleView.CalculateDecorationRectangle(block, groupHeader);

            // Registering the item lets the helper measure and arrange it and lets
            // GetHighlightItem find it.
            this.DecorationsRecycleHelper.Add(highlightItem);
        }

        private void PrepareSpecialItem(IDecorationBlock block, GroupHeader groupHeader)
        {
            // Read-only slots are marked ReadOnly but take the same style selector path as special
            // slots.
            HighlightItemType type = block.Slot.IsReadOnly ? HighlightItemType.ReadOnly : HighlightItemType.Special;
            this.PrepareHighlightItem(block, groupHeader, type);
        }

        private void PrepareSelectionItem(IDecorationBlock block, GroupHeader groupHeader)
        {
            this.PrepareHighlightItem(block, groupHeader, HighlightItemType.Selection);
        }

        private void PrepareMouseOverItem(IDecorationBlock block, GroupHeader groupHeader)
        {
            this.PrepareHighlightItem(block, groupHeader, HighlightItemType.MouseOver);
        }

        #endregion
    }
}
