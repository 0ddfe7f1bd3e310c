/*
 * Inherits all behavior from RadProgressBar and adds nothing; it only provides a separate type.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class RadCircularProgressBar : RadProgressBar
    {
        public RadCircularProgressBar()
        {
        }
    }
}
