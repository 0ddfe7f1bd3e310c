/*
 * Lays out a time ruler with two rows across the time axis: date group items in the first row, and
 * tick items plus an optional current time indicator in the second. Both kinds of item are reused
 * through two RecycleHelpers whose data comes from a TimeRulerHelper. Measure rebuilds or reuses
 * the helpers, decides which kinds of item to prepare, and measures the visible children to find
 * each row's thickness. The panel's length along the time axis comes from the schedule view, and
 * its thickness across the axis is the sum of the two rows. Arrange turns each child's date into a
 * pixel offset through the TimeRulerHelper. Reset, FullyResetTimeRuler and the TimeRulerHelper
 * setter each force regeneration on the next measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a panel in which user can have tick and group items.
    /// </summary>
    public class TimeRulerPanel : Panel
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="Orientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(TimeRulerPanel), new FrameworkPropertyMetadata(ScheduleViewBase.DefaultOrientation, OnOrientationPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Offset"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register("Offset", typeof(double), typeof(TimeRulerPanel), new FrameworkPropertyMetadata(0d, OnOffsetPropertyChanged));

        /// <summary>
        /// Children are measured unconstrained so they report their natural size, and a row's
        /// thickness is the largest of those sizes.
        /// </summary>
        private static readonly Size Infinity = new Size(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>
        /// Created in MeasureOverride on first use, and created again over the now empty children
        /// after FullyResetTimeRuler.
        /// </summary>
        private RecycleHelper<TimeRulerGroupItem> groupsRecycleHelper;
        private RecycleHelper<TimeRulerItem> itemsRecycleHelper;
        /// <summary>
        /// Set by FullyResetTimeRuler and cleared by the next MeasureOverride once both helpers are
        /// rebuilt.
        /// </summary>
        private bool shouldFullyResetTimeRuler;
        /// <summary>
        /// An explicitly assigned helper; while it is null, the TimeRulerHelper getter falls back
        /// to ScheduleView.Helper.
        /// </summary>
        private ScheduleViewBase.TimeRulerHelper timeRulerHelper;

        /// <summary>
        /// Thicknesses across the time axis of the group row and the tick row; measure recomputes
        /// them from zero each time, and arrange uses firstRowLength to push the tick row past the
        /// group row.
        /// </summary>
        private double firstRowLength;
        private double secondRowLength;

        /// <summary>
        /// Created on demand in measure, and removed again when the view no longer wants an
        /// indicator in the ruler.
        /// </summary>
        private CurrentTimeIndicator currentTimeIndicator;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the seconds on which the time line should offset.
        /// </summary>
        public double Offset
        {
            get
            {
                return (double)this.GetValue(OffsetProperty);
            }
            set
            {
                this.SetValue(OffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the orientation.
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

        #endregion

        #region Internal properties

        /// <summary>
        /// Gets or sets the parent <see cref="ScheduleViewBase"/>.
        /// </summary>
        internal ScheduleViewBase ScheduleView { get; set; }

        internal bool IsRecycled { get; set; }

        internal ScheduleViewBase.TimeRulerHelper TimeRulerHelper
        {
            get
            {
                // With no explicit helper, this requires ScheduleView to be set.
                return timeRulerHelper ?? this.ScheduleView.Helper;
            }
            set
            {
                timeRulerHelper = value;

                if (this.itemsRecycleHelper != null)
                {
                    // Helpers that already exist get the new ticks and dates at once; helpers not
                    // yet created take them from this property when measure builds them.
                    this.itemsRecycleHelper.Data = value.Ticks;
                }

                if (this.groupsRecycleHelper != null)
                {
                    this.groupsRecycleHelper.Data = value.Dates;
                }

                // Clearing the flag makes the next measure reset both helpers even if
                // InitializeRecycleHelpers reports no change.
                this.ContainersGenerated = false;
            }
        }

        internal bool IsInsideGroupHeader { get; set; }

        private UIElementCollection InternalChildren
        {
            get
            {
                return this.Children;
            }
        }

        private bool ContainersGenerated { get; set; }

        #endregion

        #region Internal methods

        internal void Reset()
        {
            // Only marks the containers as stale; the helpers themselves are reset during the next
            // measure.
            this.ContainersGenerated = false;
        }

        internal void FullyResetTimeRuler()
        {
            // Removing every child, the indicator included, is why currentTimeIndicator is nulled
            // as well: the next measure then creates and adds a fresh one.
            this.InternalChildren.Clear();
            this.currentTimeIndicator = null;
            this.shouldFullyResetTimeRuler = true;
        }

        internal double GetItemsLength()
        {
            // Reflects the last measure only; before any measure it is 0.
            return this.firstRowLength + this.secondRowLength;
        }

        /// <summary>
        /// Refreshes the current time indicator, if there is one, with the given offset.
        /// </summary>
        /// <param name="offset">The offset.</param>
        internal void RefreshCurrentTimeIndicator(double offset)
        {
            if(this.currentTimeIndicator != null)
            {
                this.currentTimeIndicator.Refresh(offset);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Prepares tick control for usage. This applies style and template.
        /// </summary>
        /// <param name="item">The tick control to be prepared.</param>
        protected virtual void PrepareItem(TimeRulerItemBase item)
        {
            // Used as the prepare callback of both recycle helpers, so ticks and group items get
            // their style, template and culture data the same way.
            this.ScheduleView.ApplyTickItemStyle(item, item.Data);
            this.ScheduleView.UpdateTimeRulerItemTemplate(item);
            item.DataProxy.UpdateData(this.ScheduleView.Culture, this.ScheduleView.ActiveViewDefinitionInternal);
        }

        /// <summary>
        /// Creates instance of <see cref="TimeRulerItem"/> or <see cref="TimeRulerMonthViewItem"/>
        /// depending on the current view.
        /// </summary>
        protected virtual TimeRulerItem CreateItem()
        {
            // Passed to the tick helper as its factory, so the month view choice is made each time
            // the helper needs a new container.
            if (this.ScheduleView.IsInMonthView)
            {
                return new TimeRulerMonthViewItem();
            }

            return new TimeRulerItem();
        }

        /// <summary>
        /// Creates instance of <see cref="TimeRulerGroupItem"/> or <see cref="TimeRulerMonthViewGroupItem"/>
        /// depending on the current view.
        /// </summary>
        protected TimeRulerGroupItem CreateGroupItem()
        {
            if (this.ScheduleView.IsInMonthView)
            {
                return new TimeRulerMonthViewGroupItem();
            }

            return new TimeRulerGroupItem();
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode creates no peer, Basic keeps the base behaviour, and Advanced or any
            // other mode exposes the panel through a FrameworkElementAutomationPeer.
            switch (Automation.Peers.AutomationManager.AutomationMode)
            {
                case Automation.Peers.AutomationMode.Disabled:
                    return null;
                case Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                case Automation.Peers.AutomationMode.Advanced:
                default:
                    return new System.Windows.Automation.Peers.FrameworkElementAutomationPeer(this);
            }
        }

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and 
        /// determines a size for the <see cref="T:System.Windows.FrameworkElement"/>-derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to the child elements.</param>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.ScheduleView == null || this.ScheduleView.ActiveViewDefinitionInternal == null)
            {
                return base.MeasureOverride(availableSize);
            }

            // Both rows are reset to zero, because the loop below only ever grows them with
            // Math.Max.
            firstRowLength = 0;
            secondRowLength = 0;

            if (this.groupsRecycleHelper == null || this.shouldFullyResetTimeRuler)
            {
                this.groupsRecycleHelper = new RecycleHelper<TimeRulerGroupItem>(this.InternalChildren, TimeRulerHelper.Dates, this.ScheduleView.EffectiveOrientation, this.ScheduleView.IsGroupedByDate, this.PrepareItem, this.CreateGroupItem);
            }

            if (this.itemsRecycleHelper == null || this.shouldFullyResetTimeRuler)
            {
                this.itemsRecycleHelper = new RecycleHelper<TimeRulerItem>(this.InternalChildren, TimeRulerHelper.Ticks, this.ScheduleView.EffectiveOrientation, this.ScheduleView.IsGroupedByDate, this.PrepareItem, this.CreateItem);
            }

            // The flag is cleared only after both helpers have been rebuilt, so a single reset
            // replaces both.
            this.shouldFullyResetTimeRuler = false;

            bool isHorizontal = this.ScheduleView.EffectiveOrientation == Orientation.Horizontal;

            // The available length is measured along the time axis: width when horizontal, height
            // when vertical. An unbounded value falls back to the schedule view's AvailableSize.
            double availableWidth = isHorizontal ? availableSize.Width : availableSize.Height;

            if (double.IsInfinity(availableWidth))
            {
                availableWidth = isHorizontal ? this.ScheduleView.AvailableSize.Width : this.ScheduleView.AvailableSize.Height;
            }

            // InitializeRecycleHelpers always runs; the OR with the ContainersGenerated flag also
            // resets both helpers after Reset or after a new TimeRulerHelper has been assigned.
            bool helperInitilized = this.TimeRulerHelper.InitializeRecycleHelpers(this.InternalChildren, availableWidth) || !this.ContainersGenerated;

            if (helperInitilized)
            {
                this.ContainersGenerated = true;
                this.itemsRecycleHelper.Reset();
                this.groupsRecycleHelper.Reset();
            }

            this.PrepareItems();

            Size timeRulerPanelSize = new Size();
            // The indicator is shown only when the view wants one, this panel is the view's own
            // TimeRulerPanel, and the chosen location is not the appointments area alone.
            bool shouldDisplayCurrentTimeIndicator = this.ScheduleView.ShouldDisplayCurrentTimeIndicator()
                                                       && (this.ScheduleView.TimeRulerPanel == this)
                                                       && (this.ScheduleView.CurrentTimeIndicatorLocation != CurrentTimeIndicatorLocation.AppointmentsArea);

            if (shouldDisplayCurrentTimeIndicator)
            {
                if (this.currentTimeIndicator is null)
                {
                    // Created once and added as a child; its orientation is refreshed on every
                    // measure.
                    this.currentTimeIndicator = this.ScheduleView.CreateCurrentTimeIndicator(CurrentTimeIndicatorLocation.TimeRulerArea);
                    this.InternalChildren.Add(this.currentTimeIndicator);
                }

                this.currentTimeIndicator.Orientation = this.Orientation;
            }
            else if (this.currentTimeIndicator != null)
            {
                // When display stops, the indicator is removed from the children and the reference
                // is cleared, so a later measure builds a new one.
                this.Children.Remove(this.currentTimeIndicator);
                this.currentTimeIndicator = null;
            }

            // Only visible children count. Group items set the first row, and every other child,
            // ticks and indicator alike, sets the second. For example, horizontal group heights of
            // 20 and 24 with tick height 30 give rows of 24 and 30, for a total of 54.
            foreach (UIElement child in this.InternalChildren)
            {
                if (child.Visibility == System.Windows.Visibility.Visible)
                {
                    child.Measure(TimeRulerPanel.Infinity);

                    if (child is TimeRulerGroupItem)
                    {
                        this.firstRowLength = this.GetRowLength(this.firstRowLength, child.DesiredSize, isHorizontal);
                    }
                    else
                    {
                        this.secondRowLength = this.GetRowLength(this.secondRowLength, child.DesiredSize, isHorizontal);
                    }
                }
            }

            // Horizontally the width is the appointment panel length and the height is both rows;
            // vertically the two swap. Both are then clamped to the available size.
            if (isHorizontal)
            {
                timeRulerPanelSize.Width = this.ScheduleView.GetAppointmentPanelLength();
                timeRulerPanelSize.Height = this.firstRowLength + this.secondRowLength;
            }
            else
            {
                timeRulerPanelSize.Height = this.ScheduleView.GetAppointmentPanelLength();
                timeRulerPanelSize.Width = this.firstRowLength + this.secondRowLength;
            }

            timeRulerPanelSize.Width = Math.Min(timeRulerPanelSize.Width, availableSize.Width);
            timeRulerPanelSize.Height = Math.Min(timeRulerPanelSize.Height, availableSize.Height);

            if (this.ScheduleView.ScheduleViewTimeRulerLinesPanel != null)
            {
                // The lines panel is invalidated here so that it measures again against the ruler
                // lengths computed in this pass.
                this.ScheduleView.ScheduleViewTimeRulerLinesPanel.InvalidateMeasure();
            }

            // The unclamped thickness of both rows is published to the schedule view.
            this.ScheduleView.TimeRulerLength = this.firstRowLength + this.secondRowLength;

            // hide those tickDatas that have been recycled
            this.itemsRecycleHelper.FullyRecycleContainers();
            this.groupsRecycleHelper.FullyRecycleContainers();

            return timeRulerPanelSize;
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Each arrange helper receives this Rect by value, so a child's adjustments never
            // carry over to the next child. The clip cuts off children placed partly outside the
            // panel.
            Rect arrangeRect = new Rect(new Point(), finalSize);
            this.Clip = new RectangleGeometry() { Rect = arrangeRect };
            // Arrange reads the panel's own Orientation property, while measure reads
            // ScheduleView.EffectiveOrientation.
            bool isHorizontal = this.Orientation == Orientation.Horizontal;

            foreach (UIElement child in this.InternalChildren)
            {
                // Every child goes through both methods, and each method only acts on its own kind
                // of child, so each child is arranged once.
                this.ArrangeTimeRulerItem(child, arrangeRect, isHorizontal);
                this.ArrangeTimeRulerGroupItem(child, arrangeRect, isHorizontal);
            }

            return finalSize;
        }

        #endregion

        #region Private methods

        private static void OnOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The orientation decides which axis the rows lie across, so a change forces a new
        /// measure.
        /// </summary>
        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeRulerPanel panel = d as TimeRulerPanel;

            if (panel != null)
            {
                panel.InvalidateMeasure();
            }
        }
        private void PrepareItems()
        {
            // Only the tick helper is given the current orientation here.
            this.itemsRecycleHelper.Orientation = this.ScheduleView.EffectiveOrientation;

            // When there is no active view definition, the time ruler counts as shown.
            bool showTimeRuler = ((this.ScheduleView.ActiveViewDefinition != null) ? this.ScheduleView.ActiveViewDefinition.ShowTimeRuler : true);

            // Inside a group header only ticks are prepared. Month view outside a header prepares
            // only groups. Other views outside a header prepare ticks whenever the ruler is shown,
            // and also groups unless the view is grouped by date.
            bool prepareGroups = (this.ScheduleView.IsInMonthView && !this.IsInsideGroupHeader) || (!this.IsInsideGroupHeader && showTimeRuler != false && !this.ScheduleView.IsGroupedByDate);
            bool prepareTicks = (!this.ScheduleView.IsInMonthView && !this.IsInsideGroupHeader && showTimeRuler != false) || this.IsInsideGroupHeader;

            if (prepareTicks)
            {
                this.itemsRecycleHelper.PrepareItems(this.TimeRulerHelper.TickIndexTree, this.TimeRulerHelper.Startdate, this.TimeRulerHelper.EndDate);
            }

            if (prepareGroups)
            {
                this.groupsRecycleHelper.PrepareItems(this.TimeRulerHelper.DateIndexTree, this.TimeRulerHelper.Startdate, this.TimeRulerHelper.EndDate);
            }
        }

        private void ArrangeTimeRulerGroupItem(UIElement child, Rect arrangeRect, bool isHorizontal)
        {
            TimeRulerGroupItem item = child as TimeRulerGroupItem;

            if (item != null && child.Visibility != Visibility.Collapsed)
            {
                DateData data = item.Data as DateData;

                // A group's start offset is adjusted by its date's time of day before it is
                // converted to pixels.
                double offset = this.TimeRulerHelper.ConvertOffsetToPixels(this.TimeRulerHelper.AdjustOffset(this.TimeRulerHelper.GetStartOffset(data), data.DateTime.TimeOfDay));
                if (isHorizontal)
                {
                    arrangeRect.X = offset;
                    arrangeRect.Y = 0;
                    // A group that starts before the visible area is pinned to 0 and loses the
                    // hidden part. For example, a 300 pixel duration at offset -120 is arranged at
                    // X 0 with width 180.
                    if (arrangeRect.X < 0)
                    {
                        arrangeRect.Width = Math.Max(0, data.Duration.Ticks / this.ScheduleView.EffectiveTicksPerPixel - Math.Abs(arrangeRect.X));
                        arrangeRect.X = 0;
                    }
                    else
                    {
                        arrangeRect.Width = Math.Max(0, data.Duration.Ticks / this.ScheduleView.EffectiveTicksPerPixel);
                    }
                    // Groups fill only the first row across the time axis.
                    arrangeRect.Height = this.firstRowLength;
                }
                else
                {
                    arrangeRect.X = 0;
                    arrangeRect.Y = offset;
                    if (arrangeRect.Y < 0)
                    {
                        arrangeRect.Height = Math.Max(0, data.Duration.Ticks / this.ScheduleView.EffectiveTicksPerPixel - Math.Abs(arrangeRect.Y));
                        arrangeRect.Y = 0;
                    }
                    else
                    {
                        arrangeRect.Height = data.Duration.Ticks / this.ScheduleView.EffectiveTicksPerPixel;
                    }
                    arrangeRect.Width = this.firstRowLength;
                }

                child.Arrange(arrangeRect);
            }
        }

        private void ArrangeTimeRulerItem(UIElement child, Rect arrangeRect, bool isHorizontal)
        {
            TimeRulerItem item = child as TimeRulerItem;
            CurrentTimeIndicator indicator = child as CurrentTimeIndicator;

            if (item != null && child.Visibility != Visibility.Collapsed)
            {
                var dataTime = (item.Data as TickData).DateTime;
                // A tick's length along the axis comes from its TickData, converted to pixels by
                // the TimeRulerHelper.
                var duration = this.TimeRulerHelper.GetDurationInPixels(item.Data as TickData);

                this.ArrangeTimeItem(child, arrangeRect, isHorizontal, dataTime, duration);
            }
            else if (indicator != null)
            {
                // The indicator is placed at the pixel offset of the current time, within a size
                // that leaves out the first row, and PrepareRect builds its final rectangle.
                double offset = this.TimeRulerHelper.ConvertOffsetToPixels(this.TimeRulerHelper.GetStartOffset(this.ScheduleView.PositioningHelper.GetTimeToCompareWithIndexTree(DateTime.Now)));

                Size size = new Size(Math.Max(0, arrangeRect.Width - firstRowLength), Math.Max(0, arrangeRect.Height - firstRowLength));

                double length = this.TimeRulerHelper.GetDurationInPixels(this.ScheduleView.EffectiveTicksPerPixel);

                arrangeRect = indicator.PrepareRect(offset, firstRowLength, size, isHorizontal, length);

                indicator.Arrange(arrangeRect);
            }
        }

        /// <summary>
        /// Ticks start after the first row and fill the rest of the cross axis. For example, with a
        /// horizontal final height of 54 and a first row of 24, a tick gets Y 24 and height 30.
        /// </summary>
        private void ArrangeTimeItem(UIElement child, Rect arrangeRect, bool isHorizontal, DateTime tickDataTime, double length)
        {
            double offset = this.TimeRulerHelper.ConvertOffsetToPixels(this.TimeRulerHelper.GetStartOffset(tickDataTime));

            if (isHorizontal)
            {
                arrangeRect.X = offset;
                arrangeRect.Y = this.firstRowLength;
                arrangeRect.Width = length;
                arrangeRect.Height = Math.Max(0, arrangeRect.Height - this.firstRowLength);
            }
            else
            {
                arrangeRect.X = this.firstRowLength;
                arrangeRect.Y = offset;
                arrangeRect.Width = Math.Max(0, arrangeRect.Width - this.firstRowLength);
                arrangeRect.Height = length;
            }

            child.Arrange(arrangeRect);
        }

        /// <summary>
        /// A row's thickness is its extent across the time axis, height when horizontal and width
        /// when vertical, and it only ever grows to the largest child seen.
        /// </summary>
        private double GetRowLength(double rowLength, Size elementSize, bool isHorizontal)
        {
            if (isHorizontal)
            {
                return Math.Max(rowLength, elementSize.Height);
            }
            else
            {
                return Math.Max(rowLength, elementSize.Width);
            }
        }

        #endregion
    }
}
