using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a wrapper around the Telerik BarSeries3D.
    /// </summary>
    public class BarSeries3D : FrameworkElement
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public BarSeries3D() 
            : base()
        {
        }
    }
}
