/*
 * Gives the date picker its own automation type. All its behaviour comes from RadDateTimePicker,
 * and the only addition is the IRadDatePicker interface it declares.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Image = ArtOfTest.WebAii.Controls.Xaml.Wpf.Image;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;
using IControl = ArtOfTest.WebAii.Controls.Xaml.IControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadDatePicker : RadDateTimePicker, IRadDatePicker
    {
        public RadDatePicker() : base()
        {
        }
    }
}
