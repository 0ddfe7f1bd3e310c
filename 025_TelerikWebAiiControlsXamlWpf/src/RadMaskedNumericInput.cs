/*
 * Gives the numeric variant of the masked input its own wrapper type, with every member inherited
 * from RadMaskedInput.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadMaskedNumericInput : RadMaskedInput
    {
        public RadMaskedNumericInput()
            : base()
        {
        }
    }
}
