using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    /// The frame around the selected element of a layout control in edit mode. Dragging one of the thumbs of
    /// its template resizes the element (right and bottom edges; the thumbs are found by their
    /// <see cref="Thumb.Tag"/>: "Right", "Bottom" or "BottomRight") and marks which size the user set.
    /// </summary>
    public class LayoutControlSelectionIndicator : Control, IThemable, IDisposable
    {
        /// <summary>
        /// Which sizes of an element the user has set by resizing it.
        /// </summary>
        public static readonly DependencyProperty ContextItemResizedFlagsProperty =
            DependencyProperty.RegisterAttached("ContextItemResizedFlags", typeof(ContextItemResizedFlags), typeof(LayoutControlSelectionIndicator), new PropertyMetadata(ContextItemResizedFlags.None));

        private readonly RadLayoutControl layoutControl;
        private FrameworkElement contextItem;
        private bool isResizing;

        static LayoutControlSelectionIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlSelectionIndicator), new FrameworkPropertyMetadata(typeof(LayoutControlSelectionIndicator)));
        }

        internal LayoutControlSelectionIndicator(RadLayoutControl layoutControl)
        {
            this.layoutControl = layoutControl;
            this.Visibility = Visibility.Collapsed;
            this.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(this.OnThumbDragStarted));
            this.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(this.OnThumbDragDelta));
            this.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(this.OnThumbDragCompleted));
        }

        /// <summary>
        /// Raised when a resize starts or ends.
        /// </summary>
        public event EventHandler IsResizingChanged;

        public bool IsResizing
        {
            get
            {
                return this.isResizing;
            }

            private set
            {
                if (this.isResizing != value)
                {
                    this.isResizing = value;
                    var handler = this.IsResizingChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public static ContextItemResizedFlags GetContextItemResizedFlags(DependencyObject element)
        {
            return (ContextItemResizedFlags)element.GetValue(ContextItemResizedFlagsProperty);
        }

        public static void SetContextItemResizedFlags(DependencyObject element, ContextItemResizedFlags value)
        {
            element.SetValue(ContextItemResizedFlagsProperty, value);
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlSelectionIndicator));
        }

        public void Dispose()
        {
            this.RemoveHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(this.OnThumbDragStarted));
            this.RemoveHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(this.OnThumbDragDelta));
            this.RemoveHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(this.OnThumbDragCompleted));
            this.contextItem = null;
        }

        /// <summary>
        /// The element the frame is around; none hides the frame.
        /// </summary>
        internal void SetContextItem(FrameworkElement item)
        {
            this.contextItem = item;
            this.Visibility = item != null ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Lays the frame over the element again (after the layout or the element moved or changed size).
        /// </summary>
        internal void UpdatePosition()
        {
            if (this.contextItem == null || this.layoutControl == null)
            {
                return;
            }

            this.layoutControl.UpdateItemPositionInCanvas(this, this.contextItem, this.layoutControl);
            this.Width = this.contextItem.ActualWidth;
            this.Height = this.contextItem.ActualHeight;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ResetTheme();
        }

        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            this.IsResizing = this.contextItem != null;
        }

        private void OnThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb thumb = e.OriginalSource as Thumb;
            if (this.contextItem == null || thumb == null)
            {
                return;
            }

            string edge = thumb.Tag as string ?? string.Empty;
            if (edge.Contains("Right") && e.HorizontalChange != 0)
            {
                this.contextItem.Width = Math.Max(this.contextItem.MinWidth, Math.Max(0, this.contextItem.ActualWidth + e.HorizontalChange));
                SetContextItemResizedFlags(this.contextItem, GetContextItemResizedFlags(this.contextItem) | ContextItemResizedFlags.Width);
            }

            if (edge.Contains("Bottom") && e.VerticalChange != 0)
            {
                this.contextItem.Height = Math.Max(this.contextItem.MinHeight, Math.Max(0, this.contextItem.ActualHeight + e.VerticalChange));
                SetContextItemResizedFlags(this.contextItem, GetContextItemResizedFlags(this.contextItem) | ContextItemResizedFlags.Height);
            }

            this.UpdatePosition();
        }

        private void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            this.IsResizing = false;
            if (this.contextItem != null)
            {
                this.RaiseEvent(new RoutedEventArgs(RadLayoutControl.SelectedItemPropertyChangedEvent));
            }
        }
    }
}
