/*
 * Gives the time picker its own interface and class, both adding nothing to the date-time picker
 * they inherit.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IRadTimePicker : IRadDateTimePicker
    {
    }

    /// <summary>
    /// Represents the RadTimePicker.
    /// </summary>
    public class RadTimePicker : RadDateTimePicker, IRadTimePicker
	{
    }
}
