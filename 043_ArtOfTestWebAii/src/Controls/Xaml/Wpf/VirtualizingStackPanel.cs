using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF virtualizing stack panel (the items host of list boxes and data grids).
    /// </summary>
    public class VirtualizingStackPanel : VirtualizingPanel, IVirtualizingStackPanel
    {
        public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

        public VirtualizingStackPanel()
            : base()
        {
        }

        public double VerticalOffset
        {
            get { return (double)this.GetProperty(VerticalOffsetProperty); }
        }

        /// <summary>
        /// Index of the item at the top of the viewport. A virtualizing WPF panel scrolls by item,
        /// so its vertical offset counts items.
        /// </summary>
        public int ViewportOffset
        {
            get { return (int)this.VerticalOffset; }
        }

        /// <summary>
        /// Scrolls through a remote call to the panel's SetVerticalOffset.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            this.InvokeMethod("SetVerticalOffset", new object[] { offset });
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.VirtualizingStackPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
