/*
 * Gives automation access to a tree list's virtualizing panel. It reads the VerticalOffset
 * property, exposes it truncated to an int as ViewportOffset, and sets the offset by invoking
 * SetVerticalOffset on the control.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class TreeListViewVirtualizingPanel : Panel, ITreeListViewVirtualizingPanel
    {
        public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

        public int ViewportOffset
        {
            // The int cast drops the fraction, so 12.7 becomes 12.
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
