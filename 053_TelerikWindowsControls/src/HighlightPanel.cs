/*
 * Draws the drag-drop and resize highlight rectangles for the slots that the schedule view reports
 * as highlighted. During measure it compares the view's HighlightedSlots with its own cached copy.
 * Only when they differ does it recycle the current HighlightItem children and ask the schedule
 * view to prepare one item per decoration block. It then measures the items through the recycle
 * helper, and arrange hands positioning to the same helper. Along the time axis the panel takes
 * the schedule view's appointment panel length, and across it takes the available size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// HighlightPanel is used as parent panel of <see cref="HighlightItem"/> 
    /// that actually visualize the decoration rectangles.
    /// </summary>
    public class HighlightPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(HighlightPanel), new FrameworkPropertyMetadata(Orientation.Horizontal));
        public static readonly DependencyProperty AppointmentsPanelLengthProperty = DependencyProperty.Register("AppointmentsPanelLength", typeof(double), typeof(HighlightPanel), new FrameworkPropertyMetadata(double.MinValue, OnAppointmentsPanelLengthChanged));
        public static readonly DependencyProperty PixelLengthProperty = DependencyProperty.Register("PixelLength", typeof(TimeSpan), typeof(HighlightPanel), new FrameworkPropertyMetadata(OnPixelLengthChanged));

        /// <summary>
        /// Snapshot of the slots that the current items were built for; the comparison against it
        /// lets repeated measures skip rebuilding while the highlighted slots stay the same.
        /// </summary>
        private List<Slot> highlightedSlots = new List<Slot>();

        /// <summary>
        /// Created lazily on the first measure that has a ScheduleView, so it stays null until
        /// then.
        /// </summary>
        private DecorationsRecycleHelper decorationsRecycleHelper;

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

        public double AppointmentsPanelLength
        {
            get
            {
                return (double)this.GetValue(AppointmentsPanelLengthProperty);
            }
            set
            {
                this.SetValue(AppointmentsPanelLengthProperty, value);
            }
        }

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

        protected override Size MeasureOverride(Size availableSize)
        {
            // Without a schedule view there are no slots or lengths to work from, so the panel
            // falls back to plain Panel measuring.
            if (this.ScheduleView == null)
            {
                return base.MeasureOverride(availableSize);
            }

            if (this.decorationsRecycleHelper == null)
            {
                this.decorationsRecycleHelper = new DecorationsRecycleHelper();
            }

            if (!this.ScheduleView.HighlightedSlots.HaveSameElements(this.highlightedSlots))
            {
                // Existing items are recycled before regeneration so that PrepareHighlightedItem
                // can pick them up through HasRecycledItems instead of adding new children.
                this.decorationsRecycleHelper.RecycleDecorationRectangles();
                this.highlightedSlots.Clear();
                // The slots are copied rather than referenced, so later changes to the view's
                // collection show up as a difference on the next measure.
                this.highlightedSlots.AddRange(this.ScheduleView.HighlightedSlots);


                // The block source is passed as a lambda, so the schedule view decides when to
                // enumerate it; PrepareHighlightedItem is the callback it receives for each block
                // together with its group header.
                this.ScheduleView.SafetyPrepareActionForBlocks(() => this.GetHighlightedRectangles(this.highlightedSlots), this.PrepareHighlightedItem);
            }

            this.MeasureDecorationRectangles();

            // Called only after measuring, once every reuse for this pass has happened.
            this.decorationsRecycleHelper.FullyRecycleDecorationRectangles();

            Size size = new Size();

            // Across the time axis an infinite constraint becomes 1, because an infinite desired
            // size is not allowed; e.g. horizontal with available (800, ∞) and a panel length of
            // 1200 gives (1200, 1), which the clamps below turn into (800, 1).
            if(this.Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                size.Height = double.IsInfinity(availableSize.Height) ? 1 : availableSize.Height;
                size.Width = this.ScheduleView.GetAppointmentPanelLength();
            }
            else
            {
                size.Height = this.ScheduleView.GetAppointmentPanelLength();
                size.Width = double.IsInfinity(availableSize.Width) ? 1 : availableSize.Width;
            }
            
            size.Width = Math.Min(size.Width, availableSize.Width);
            size.Height = Math.Min(size.Height, availableSize.Height);

            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The helper exists only after a measure that had a ScheduleView, so an arrange before
            // that places nothing.
            if (this.decorationsRecycleHelper != null)
            {
                this.decorationsRecycleHelper.ArrangeDecorations();
            }
            return finalSize;
        }

        private static void OnAppointmentsPanelLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HighlightPanel panel = d as HighlightPanel;
            panel.InvalidateMeasure();
        }

        private static void OnPixelLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {                        
            (d as HighlightPanel).InvalidateMeasure();
        }

        private IEnumerable<IDecorationBlock> GetHighlightedRectangles(IEnumerable<Slot> slots)
        {
            // SelectMany flattens the blocks of every slot into one lazy sequence; nothing is
            // computed until it is enumerated.
            return slots.SelectMany(this.GetDecorationBlocksForSlot);
        }

        private IEnumerable<IDecorationBlock> GetDecorationBlocksForSlot(Slot slot)
        {
            return this.ScheduleView.GetDecorationBlocksForSlot(slot);
        }

        private void MeasureDecorationRectangles()
        {
            this.decorationsRecycleHelper.MeasureDecorations();
        }

        private void PrepareHighlightedItem(IDecorationBlock block, GroupHeader groupHeader)
        {
            HighlightItem item;
            // A recycled item is made visible again and reused; otherwise a new item is created
            // and added as a child.
            if(this.decorationsRecycleHelper.HasRecycledItems)
            {
                item = this.decorationsRecycleHelper.GetRecycledDecorationItem();
                item.Visibility = Visibility.Visible;
            }
            else
            {
                item = new HighlightItem();
                // New items are excluded from hit testing, so they take no mouse input.
                item.IsHitTestVisible = false;
                this.InternalChildren.Add(item);
            }
            // Any block that is not a DragDropDecorationBlock gets the resize style and type.
            bool isDragDropDecorationBlock = block is DragDropDecorationBlock;
            item.Style = isDragDropDecorationBlock ? this.ScheduleView.DragDropHighlightStyle : this.ScheduleView.ResizeHighlightStyle;
            item.Type = isDragDropDecorationBlock ? HighlightItemType.DragDrop : HighlightItemType.Resize;
            item.DataContext = block;
            // The rectangle is computed once here and kept on the item; the item is then handed to
            // the helper, which measures and arranges it.
            item.CalculatedRect = this.ScheduleView.CalculateDecorationRectangle(block, groupHeader);
            this.decorationsRecycleHelper.Add(item);
        }
    }
}
