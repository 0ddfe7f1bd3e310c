using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Class to automated RadGeometryButton contorl in xaml application.
    /// </summary>
    public class RadGeometryButton : ArtOfTest.WebAii.Controls.Xaml.Wpf.Button
    {
    }
}
