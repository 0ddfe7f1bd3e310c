/*
 * Wraps a floating tool window whose state is read through automation properties. Its header,
 * close button and visual root are located by name on each access. Moving the window means
 * dragging its header. MoveAwayFromContainerCenter sizes that drag so the window's rectangle ends
 * past a split container's center by a set margin. This keeps the drop target uncovered.
 */
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ToolWindow : ContentControl, IToolWindow
    {
        /// <summary>
        /// Property descriptors shared by all instances; the getters unbox the values, so a value
        /// of another type throws InvalidCastException.
        /// </summary>
        private static AutomationProperty horizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));
        private static AutomationProperty verticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));
        private static AutomationProperty isOpenProperty = new AutomationProperty("IsOpen", typeof(bool));

        public ToolWindow()
            : base()
        { }

        #region Properties

        public double HorizontalOffset
        {
            get
            {
                return (double)GetProperty(horizontalOffsetProperty);
            }
        }

        public double VerticalOffset
        {
            get
            {
                return (double)GetProperty(verticalOffsetProperty);
            }
        }

        public bool IsOpen
        {
            get
            {
                return (bool)GetProperty(isOpenProperty);
            }
        }

        /// <summary>
        /// The title is the control's Text.
        /// </summary>
        public string Title
        {
            get
            {
                return Text;
            }
        }

        public Border HeaderElement
        {
            get
            {
                return Find.ByName<Border>("HeaderElement");
            }
        }

        /// <summary>
        /// First RadSplitContainer found inside the window, i.e. the docked content it hosts.
        /// </summary>
        public RadSplitContainer SplitContainer
        {
            get
            {
                return Find.ByType<RadSplitContainer>();
            }
        }

        /// <summary>
        /// Screen bounds of the named VisualRoot grid, the same rectangle
        /// MoveAwayFromContainerCenter tests.
        /// </summary>
        public Rectangle VisibleRectangle
        {
            get
            {
                return VisualRoot.GetScreenRectangle();
            }
        }

        private Grid VisualRoot
        {
            get
            {
                return Find.ByName<Grid>("VisualRoot");
            }
        }

        private FrameworkElement CloseButton
        {
            get
            {
                return Find.ByName("CloseButton");
            }
        }

        #endregion

        #region Methods

        public void Close()
        {
            CloseButton.User.Click();
        }

        /// <summary>
        /// Drags HeaderElement with the given offsets through DragTo; positive values go right and
        /// down.
        /// </summary>
        public void MoveBy(int offsetByX, int offsetByY)
        {
            HeaderElement.User.DragTo(offsetByX, offsetByY);
        }

        public void MoveAwayFromContainerCenter(RadSplitContainer container)
        {
            MoveAwayFromContainerCenter(container, DockingDragDirection.Down, 30);
        }

        public void MoveAwayFromContainerCenter(RadSplitContainer container, DockingDragDirection direction)
        {
            MoveAwayFromContainerCenter(container, direction, 30);
        }

        /// <summary>
        /// Acts only when the container's center lies inside the window's rectangle, edges
        /// included; otherwise nothing moves. For a window spanning x 100..300 and y 50..250 and a
        /// center at (200,150) with offset 30: Down moves 150-50+30=130, so the top lands 30 below
        /// the center. Up moves -(250-150+30)=-130, Left moves -130 so the right edge is at 170,
        /// and Right moves 130.
        /// </summary>
        public void MoveAwayFromContainerCenter(RadSplitContainer container, DockingDragDirection direction, int offset)
        {
            Rectangle windowRect = VisualRoot.GetScreenRectangle();
            Point containerCenter = container.CenterPoint;

            if (windowRect.Left <= containerCenter.X && containerCenter.X <= windowRect.Right &&
                windowRect.Top <= containerCenter.Y && containerCenter.Y <= windowRect.Bottom)
            {
                switch(direction)
                {
                    // Directions other than the four listed leave the window where it is.
                    default:
                        break;
                    case DockingDragDirection.Down:
                        MoveBy(0, (containerCenter.Y - windowRect.Top) + offset);
                        break;
                    case DockingDragDirection.Up:
                        MoveBy(0, -(windowRect.Bottom - containerCenter.Y + offset));
                        break;
                    case DockingDragDirection.Left:
                        MoveBy(-(windowRect.Right - containerCenter.X + offset), 0);
                        break;
                    case DockingDragDirection.Right:
                        MoveBy((containerCenter.X - windowRect.Left + offset), 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Presses and releases on the header separately instead of one click, then refreshes only
        /// the visual root.
        /// </summary>
        public void SelectToolWindow()
        {
            HeaderElement.User.Click(MouseClickType.LeftDown);
            HeaderElement.User.Click(MouseClickType.LeftUp);
            VisualRoot.Refresh();            
        }

        #endregion
    }
}
