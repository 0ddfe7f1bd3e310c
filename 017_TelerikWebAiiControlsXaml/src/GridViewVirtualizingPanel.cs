/*
 * Gives automation access to a grid's virtualizing panel: it reads its VerticalOffset, exposes it
 * as a whole number, and sets it by invoking the panel's own method.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GridViewVirtualizingPanel : Panel, IGridViewVirtualizingPanel
    {
        public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

        public int ViewportOffset
        {
            // The cast drops the fraction, so 12.7 gives 12.
            get { return (int)this.VerticalOffset; }
        }

        public double VerticalOffset
        {
            get { return (double)this.GetProperty(VerticalOffsetProperty); }
        }

        public void SetVerticalOffset(double offset)
        {
            this.InvokeMethod("SetVerticalOffset", offset);
        }
    }
}
