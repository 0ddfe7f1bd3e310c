/*
 * Empty wrapper type that lets RadCartesianChart3D find surface series elements by type.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class SurfaceSeries3D : FrameworkElement
    {
        public SurfaceSeries3D()
        {
        }
    }
}
