/*
 * Gives the time picker its own wrapper type, reusing every RadDateTimePicker member unchanged.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTimePicker : RadDateTimePicker, IRadTimePicker
    {
        public RadTimePicker()
            : base()
        { }
    }
}
