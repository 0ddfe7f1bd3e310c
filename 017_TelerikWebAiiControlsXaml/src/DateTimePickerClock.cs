using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the RadClock control from RadDateTimePicker control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class DateTimePickerClock : RadClock, IDateTimePickerClock
    {
        /// <summary>
        /// Initializes a new instance of the DateTimePickerClock control.
        /// </summary>
        public DateTimePickerClock()
            : base()
        {
        }
    }
}
