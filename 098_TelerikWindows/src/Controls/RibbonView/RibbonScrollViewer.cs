using System;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.RibbonView
{
    /// <summary>
    /// The scroll viewer around the ribbon's tabs and groups: it tells the panels inside how much width there is,
    /// and reports when it scrolls.
    /// </summary>
    public class RibbonScrollViewer : ScrollViewer
    {
        public event EventHandler OffsetChanged;

        /// <summary>
        /// The width the content can be shown in: the viewport, or the viewer's own width before it has one.
        /// </summary>
        internal double AvailableWidth
        {
            get { return this.ViewportWidth > 0 ? this.ViewportWidth : this.ActualWidth; }
        }

        /// <summary>
        /// How far the content is scrolled to the side.
        /// </summary>
        internal double Offset
        {
            get { return this.HorizontalOffset; }
        }

        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);
            EventHandler handler = this.OffsetChanged;
            if (handler != null && (e.HorizontalChange != 0 || e.VerticalChange != 0))
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
