/*
 * Places and styles the linear drop cue for a list box drag. CreateDropVisual makes a
 * LinearDropVisual, the GetLocation overloads give the point where its line sits next to a target
 * item, and the placeholder callbacks set its theme, orientation state and margin. Points have one
 * meaningful coordinate, Y for a vertical panel and X for a horizontal one, with the other left at
 * 0.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.Controls.DragDrop
{
    public class LinearDropVisualProvider : IDropVisualProvider
    {
        public virtual FrameworkElement CreateDropVisual()
        {
            return new LinearDropVisual();
        }

        /// <summary>
        /// Locates the edge of container relative to the scroll viewer instead of the panel;
        /// without a scroll viewer it returns (0, 0).
        /// </summary>
        private static Point GetLocationFromScrollViewer(FrameworkElement container, ScrollViewer scrollViewer, Panel panel, ItemDropPosition dropPosition)
        {
            if (scrollViewer != null)
            {
                Point scrollViewerLocation = container.TransformToVisual(scrollViewer).Transform(new Point(0, 0));
                if (dropPosition == ItemDropPosition.After)
                {
                    if (panel.GetPanelOrientation() == Orientation.Vertical)
                    {
                        return new Point(0, scrollViewerLocation.Y + container.ActualHeight);
                    }
                    else
                    {
                        return new Point(scrollViewerLocation.X + container.ActualWidth, 0);
                    }
                }
                else
                {
                    if (panel.GetPanelOrientation() == Orientation.Vertical)
                    {
                        return new Point(0, scrollViewerLocation.Y);
                    }
                    else
                    {
                        return new Point(scrollViewerLocation.X, 0);
                    }
                }
            }

            return new Point();
        }

        public virtual Point GetLocation(RadListBoxItem container, Panel panel, ItemDropPosition dropPosition)
        {
            if (container != null)
            {
                ScrollViewer scrollViewer = panel.ParentOfType<ScrollViewer>();
                // With physical scrolling (CanContentScroll false), the position is measured
                // against the scroll viewer; otherwise it is measured against the panel.
                if (scrollViewer != null && !scrollViewer.CanContentScroll)
                {
                    return GetLocationFromScrollViewer(container, scrollViewer, panel, dropPosition);
                }
                else
                {
                    Point containerLoaction = container.TransformToVisual(panel).Transform(new Point(0, 0));

                    // After yields the item's trailing edge: an item at Y 40 with height 20 in a
                    // vertical panel gives (0, 60). Any other position falls through to the
                    // leading edge, (0, 40).
                    if (dropPosition == ItemDropPosition.After)
                    {
                        if (panel.GetPanelOrientation() == Orientation.Vertical)
                        {
                            return new Point(0, containerLoaction.Y + container.ActualHeight);
                        }
                        else
                        {
                            return new Point(containerLoaction.X + container.ActualWidth, 0);
                        }
                    }
                }
            }

            // Also reached with a null container, which yields (0, 0).
            return this.GetLocation(container, panel); 
        }

        /// <summary>
        /// Gives the leading edge of container relative to panel, or (0, 0) for a null container.
        /// </summary>
        public virtual Point GetLocation(RadListBoxItem container, Panel panel)
        {
            if (container != null)
            {
                Point containerLoaction = container.TransformToVisual(panel).Transform(new Point(0, 0));

                if (panel.GetPanelOrientation() == Orientation.Vertical)
                {
                    return new Point(0, containerLoaction.Y);
                }
                else
                {
                    return new Point(containerLoaction.X, 0);
                }
            }

            return new Point();
        }

        /// <summary>
        /// No extra margin is applied around the highlighted item.
        /// </summary>
        public virtual Thickness GetDropCueHighlightMargin(RadListBoxItem container, Panel panel, FrameworkElement dropVisual)
        {
            return new Thickness();
        }
        
        public virtual void VisualizeDropPlaceholderStarted(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual)
        {
            // Takes the theme from the target item so the cue matches it.
            StyleManager.SetThemeFromParent(dropVisual, container);
        }

        /// <summary>
        /// Sets the cue's orientation state from the panel and chooses its margin: a wide right
        /// margin while a vertical panel shows its vertical scroll bar, a wide bottom margin while
        /// a horizontal panel shows its horizontal one, and 2 on the left and right otherwise.
        /// </summary>
        public virtual void VisualizeDropPlaceholderEnded(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual)
        {
            Orientation panelOrientation = panel.GetPanelOrientation();
            LinearDropVisual linearDropVisual = dropVisual as LinearDropVisual;
            if (linearDropVisual != null)
            {
                linearDropVisual.UpdateOrientationState(panelOrientation);
            }

            ScrollViewer scrollViewer = panel.GetParent<ScrollViewer>();
            if (scrollViewer != null)
            {
                if (panelOrientation == Orientation.Vertical && scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    dropVisual.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 17, 0));
                    return;
                }
                else if (panelOrientation == Orientation.Horizontal && scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
                {
                    dropVisual.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 17));
                    return;
                }
            }

            dropVisual.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 2, 0));
        }

        /// <summary>
        /// Gives the trailing edge of the last item's container relative to the panel, measured
        /// with DesiredSize rather than the actual size; without a list box or a container for the
        /// last item it returns (0, 0).
        /// </summary>
        internal static Point GetLocationForTheLastItem(RadListBox listbox, Panel panel)
        {
            if (listbox != null)
            {
                var lastDataItem = listbox.Items.OfType<object>().LastOrDefault();
                var lastItem = listbox.ContainerFromItemOrContainer(lastDataItem) as FrameworkElement;
                if (lastItem != null)
                {
                    Point containerLoaction = lastItem.TransformToVisual(panel).Transform(new Point(0, 0));
                    if (panel.GetPanelOrientation() == Orientation.Vertical)
                    {
                        return new Point(0, containerLoaction.Y + lastItem.DesiredSize.Height);
                    }
                    else
                    {
                        return new Point(containerLoaction.X + lastItem.DesiredSize.Width, 0);
                    }
                }
            }

            return new Point();
        }
    }
}
