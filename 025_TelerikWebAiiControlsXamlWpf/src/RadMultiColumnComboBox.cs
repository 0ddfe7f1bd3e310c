/*
 * Declares a wrapper type on the base Control that takes on the listed interfaces, including
 * IRadSyntaxEditor, without adding members of its own.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class RadMultiColumnComboBox : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadSyntaxEditor, IControl, IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        public RadMultiColumnComboBox()
        {
        }
    }
}
