using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a wrapper around the Telerik CategoricalAxis3D.
    /// </summary>
    public class CategoricalAxis3D : Axis3D 
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CategoricalAxis3D()
            : base()
        {
        }
    }
}
