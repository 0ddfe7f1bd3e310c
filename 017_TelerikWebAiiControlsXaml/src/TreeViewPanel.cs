using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// Represents the panel that hosts the items of a TreeView.
	/// </summary>
	public class TreeViewPanel : VirtualizingPanel, ITreeViewPanel
	{
        /// <summary>
        /// The vertical offset property.
        /// </summary>
		static public ArtOfTest.WebAii.Silverlight.AutomationProperty VerticalOffsetProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("VerticalOffset", typeof(double));

        /// <summary>
        /// Gets the viewport offset.
        /// </summary>
        public int ViewportOffset
        {
            get
            {
                // The cast truncates toward zero, so an offset of 12.9 reads as 12.
                return (int)this.VerticalOffset;
            }
        }

        /// <summary>
        /// Gets the vertical offset.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                // The automation property is declared as double, so the fetched value is unboxed
                // as double.
                return (double)GetProperty(VerticalOffsetProperty);
            }
        }

        /// <summary>
        /// Sets the vertical offset.
        /// </summary>
        /// <param name="offset"></param>
        public void SetVerticalOffset(double offset)
        {
            // The offset is passed to the panel's own SetVerticalOffset method, invoked by name.
            base.InvokeMethod("SetVerticalOffset", new object[] { offset });
        }
	}
}
