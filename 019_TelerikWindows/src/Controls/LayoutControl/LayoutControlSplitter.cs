/*
 * Resizes, by dragging, the layout item that sits just before the splitter in its parent group's
 * arrange order. On drag start it finds the sibling whose arrange index is one less than its own
 * and records that item's actual size; each drag delta sets the item's Width or Height, depending
 * on the parent's orientation, and on completion it compares the final actual size with the
 * recorded one. For each dimension that changed it adds the matching resized flag on the item and
 * raises SelectedItemPropertyChangedEvent. The parent's Orientation is bound to a private
 * dependency property so the splitter's alignment follows orientation changes; LayoutGroupParent
 * must be set before any drag or alignment update, since both read it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Linq;

namespace Telerik.Windows.Controls.LayoutControl
{
    /// <summary>
    ///  Represents the splitter between elements when separators are opted.
    /// </summary>
    [TelerikToolboxCategory("Containers")]
    public class LayoutControlSplitter : Thumb, IThemable
    {
        /// <summary>
        /// Private target of a binding to the parent group's Orientation; its change callback
        /// re-runs InvalidateAlignment.
        /// </summary>
        private static readonly DependencyProperty ParentOrientationProperty;

        private LayoutControlGroupBase layoutGroupParent;
        /// <summary>
        /// The sibling resized during the current drag; set on drag start and cleared on drag
        /// completion.
        /// </summary>
        private FrameworkElement resizedItem;
        /// <summary>
        /// Actual size of resizedItem when the drag began, compared with its final size to decide
        /// which dimensions changed.
        /// </summary>
        private Size dragStartedSize;

        /// <summary>
        /// Initializes static members of the <see cref="LayoutControlSplitter"/> class.
        /// </summary>
        static LayoutControlSplitter()
        {
            LayoutControlSplitter.ParentOrientationProperty = DependencyProperty.Register("ParentOrientation", typeof(Orientation), typeof(LayoutControlSplitter), new PropertyMetadata(LayoutControlSplitter.OnParentOrientationChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutControlSplitter), new FrameworkPropertyMetadata(typeof(LayoutControlSplitter)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutControlSplitter"/> class.
        /// </summary>
        public LayoutControlSplitter()
            : base()
        {
            this.DragStarted += new DragStartedEventHandler(this.LayoutControlSplitter_DragStarted);
            this.DragDelta += new DragDeltaEventHandler(this.LayoutControlSplitter_DragDelta);
            this.DragCompleted += new DragCompletedEventHandler(this.LayoutControlSplitter_DragCompleted);
        }

        internal LayoutControlGroupBase LayoutGroupParent
        {
            get
            {
                return this.layoutGroupParent;
            }

            set
            {
                this.layoutGroupParent = value;

                // Setting the parent rebinds the orientation and at once re-aligns the splitter
                // for the new group.
                this.BindParentOrientation();
                this.InvalidateAlignment();
            }
        }

        /// <summary>
        /// Sets the <see cref="Style"/> dependency property to the be-default style.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlSplitter));
        }

        /// <summary>
        /// Raises the <see cref="M:System.Windows.FrameworkElement.Initialized" /> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized" /> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" />  that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LayoutControlSplitter));
        }

        private static void OnParentOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var splitter = d as LayoutControlSplitter;
            splitter.InvalidateAlignment();
        }

        private void BindParentOrientation()
        {
            var binding = new Binding("Orientation");
            binding.Source = this.LayoutGroupParent;
            this.SetBinding(LayoutControlSplitter.ParentOrientationProperty, binding);
        }

        private void InvalidateAlignment()
        {
            // In a horizontal group the splitter lies between side-by-side items, so it stretches
            // vertically and is centered horizontally, though an explicit non-Stretch horizontal
            // alignment is kept; vertical groups get the mirror arrangement.
            if (this.LayoutGroupParent.Orientation == Orientation.Horizontal)
            {
                if (this.HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    this.HorizontalAlignment = HorizontalAlignment.Center;
                }

                this.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else
            {
                if (this.VerticalAlignment == VerticalAlignment.Stretch)
                {
                    this.VerticalAlignment = VerticalAlignment.Center;
                }

                this.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
        }

        private void LayoutControlSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            var itemIndex = LayoutControlPanel.GetArrangeIndex(this);
            // Index 0 means no item precedes the splitter, so nothing is resized; for a splitter
            // at index 3 the item with arrange index 2 is chosen.
            if (itemIndex > 0)
            {
                this.resizedItem = this.LayoutGroupParent.Items.OfType<FrameworkElement>().FirstOrDefault(x => LayoutControlPanel.GetArrangeIndex(x) == itemIndex - 1);
            }

            if (this.resizedItem != null)
            {
                this.dragStartedSize = new Size(this.resizedItem.ActualWidth, this.resizedItem.ActualHeight);
            }
        }

        private void LayoutControlSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.resizedItem == null)
            {
                return;
            }

            if (this.LayoutGroupParent.Orientation == Orientation.Horizontal)
            {
                // A stretched item is switched to Center before its explicit size is set; any
                // other alignment is kept.
                if (this.resizedItem.HorizontalAlignment == HorizontalAlignment.Stretch)
                {
                    this.resizedItem.HorizontalAlignment = HorizontalAlignment.Center;
                }
 
                // The new width is the current rendered width plus the drag change, floored at 10:
                // from 200 with a change of -250 the result is max(10, -50) = 10.
                this.resizedItem.Width = Math.Max(10, this.resizedItem.RenderSize.Width + e.HorizontalChange);
            }
            else
            {
                if (this.resizedItem.VerticalAlignment == VerticalAlignment.Stretch)
                {
                    this.resizedItem.VerticalAlignment = VerticalAlignment.Center;
                }

                this.resizedItem.Height = Math.Max(10, this.resizedItem.RenderSize.Height + e.VerticalChange);
            }
        }

        private void LayoutControlSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (this.resizedItem == null)
            {
                return;
            }

            // Comparing start and end actual sizes means a drag that ends at the original size
            // marks nothing; if both width and height differ, the event is raised twice.
            if (this.dragStartedSize.Width != this.resizedItem.ActualWidth)
            {
                this.MarkContextItemAsResized(ContextItemResizedFlags.Width);
                this.RaiseEvent(new RoutedEventArgs(RadLayoutControl.SelectedItemPropertyChangedEvent));
            }

            if (this.dragStartedSize.Height != this.resizedItem.ActualHeight)
            {
                this.MarkContextItemAsResized(ContextItemResizedFlags.Height);
                this.RaiseEvent(new RoutedEventArgs(RadLayoutControl.SelectedItemPropertyChangedEvent));
            }

            // Clearing the item ends the drag, so delta or completion events without a new
            // successful start do nothing.
            this.resizedItem = null;
        }

        private void MarkContextItemAsResized(ContextItemResizedFlags flag)
        {
            var flags = LayoutControlSelectionIndicator.GetContextItemResizedFlags(this.resizedItem);
            // The flag is merged into the item's existing resized flags and written back only when
            // it is not already present.
            if (!flags.HasFlag(flag))
            {
                flags |= flag;
                LayoutControlSelectionIndicator.SetContextItemResizedFlags(this.resizedItem, flags);
            }
        }
    }
}
