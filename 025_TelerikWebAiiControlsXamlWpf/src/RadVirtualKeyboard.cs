/*
 * Declares a wrapper on the base Control that takes on IRadVirtualKeyboard and the other listed
 * interfaces, with no members of its own.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class RadVirtualKeyboard : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadVirtualKeyboard, IControl, IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        public RadVirtualKeyboard()
        {
        }
    }
}
