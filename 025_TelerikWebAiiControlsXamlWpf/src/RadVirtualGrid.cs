using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Wrapper for RadVirtualGrid
	/// </summary>
    public class RadVirtualGrid :Control, IRadVirtualGrid
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public RadVirtualGrid()
        {
        }
    }
}
