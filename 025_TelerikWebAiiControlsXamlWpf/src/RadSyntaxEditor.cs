using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight RadSyntaxEditor control.
    /// </summary>
    public class RadSyntaxEditor : Control, IRadSyntaxEditor
    {
        /// <summary>
        /// Initializes a new instance of the RadSyntaxEditor class.
        /// </summary>
        public RadSyntaxEditor()
        {
        }
    }
}
