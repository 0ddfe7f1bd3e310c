using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Resizer accordingly to the orientation
    /// </summary>
    public class RadGridResizer : Control, IRadGridResizer
    {
        /// <summary>
        /// Get the orientation of the resizer.
        /// </summary>
        public Orientation Orientation
        {
            // The orientation is inferred from the template part that is visible. If the
            // horizontal part is hidden or collapsed, the result is Vertical. Throws if that
            // template part is missing.
            get
            {
                return this.Find.ByName<Grid>("HorizontalTemplate").ComputedVisibility == Visibility.Visible ? 
                    Orientation.Horizontal:Orientation.Vertical;
            }
        }

        /// <summary>
        /// Get if the showPreview is enabled
        /// </summary>
        public bool ShowsPreview
        {
            get
            {
                return (bool)GetProperty(showsPreviewProperty);
            }
        }

        /// <summary>
        /// Resize with offset
        /// </summary>
        /// <param name="offset">Number of pixels</param>
        public void Resize(int offset)
        {
            if (ComputedVisibility == Visibility.Visible)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    ResizeUpDown(offset);
                }
                else // Vertical
                {
                    ResizeLeftRight(offset);
                }

                this.Parent<RadDocking>().Refresh();
            }
            else
            {
                // Dragging a resizer that is not visible would have no effect, so the call fails
                // loudly instead.
                throw new InvalidOperationException("The grid resizer is collapsed!");
            }
        }


        /// <summary>
        /// Drag with offset to the left or right
        /// </summary>
        /// <param name="x">Left &lt;= 0 or right &gt;= 0</param>            
        private void ResizeLeftRight(int x)
        {
            User.DragTo(x, 0);
        }

        /// <summary>
        /// Drag with offset to the up or down
        /// </summary>
        /// <param name="y">Up &lt;= 0 or down &gt;= 0</param>            
        private void ResizeUpDown(int y)
        {
            User.DragTo(0, y);
        }

        static AutomationProperty showsPreviewProperty = new AutomationProperty("ShowsPreview", typeof(bool));
    }
}
