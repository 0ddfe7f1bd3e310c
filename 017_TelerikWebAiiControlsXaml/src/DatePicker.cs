/*
 * Gives the date picker its own interface and class, both adding nothing to the date-time picker
 * they inherit.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadDatePicker : IRadDateTimePicker
    {
    }

    /// <summary>
    /// Represents the RadDatePicker.
    /// </summary>
    public class RadDatePicker : RadDateTimePicker, IRadDatePicker
	{
	}
}
