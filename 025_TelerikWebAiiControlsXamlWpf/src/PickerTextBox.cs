/*
 * Gives the picker's text box its own wrapper type, with all behavior inherited from TextBox
 * unchanged.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class PickerTextBox : TextBox
    {
        public PickerTextBox()
            : base()
        {
        }
    }
}
