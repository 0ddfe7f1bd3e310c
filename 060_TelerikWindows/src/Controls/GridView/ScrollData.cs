/*
 * Holds the scrolling state of a panel: the owning ScrollViewer, which directions may scroll, the
 * requested and computed offsets, and the viewport and extent sizes. A new instance allows both
 * directions and starts with a zero computed offset.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows;
    using System.Windows.Controls;

    class ScrollData
    {
        private ScrollViewer scrollOwner;
        
        internal ScrollViewer ScrollOwner
        {
            get
            {
                return this.scrollOwner;
            }
            set
            {
                if (scrollOwner != value)
                {
                    this.scrollOwner = value;
                }
            }
        }

        public ScrollData()
        {
            this.ComputedOffset = new Vector(0, 0);
            this.AllowHorizontal = true;
            this.AllowVertical = true;
        }

        internal bool AllowHorizontal
        {
            get;
            set;
        }

        internal bool AllowVertical
        {
            get;
            set;
        }

        internal Vector Offset
        {
            get;
            set;
        }

        internal Vector ComputedOffset
        {
            get;
            set;
        }

        internal Size Viewport
        {
            get;
            set;
        }

        internal Size Extent
        {
            get;
            set;
        }

        internal void ClearLayout()
        {
            // Resets offset, viewport and extent to zero but keeps ComputedOffset, the scroll
            // permissions and the owner.
            this.Offset = new Vector();
            this.Viewport = this.Extent = new Size();
        }
    }
}
