using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a wrapper around Telerik PointSeries3D.
    /// </summary>
    public class PointSeries3D : FrameworkElement
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PointSeries3D()
            : base()
        {
        }
    }
}
