/*
 * Offers a quick check of how many items a date-time picker clock shows. Initialize counts the
 * clock's ItemElements and seeds the base task with the datetimepickerclock tag and that count.
 * GetTask then wraps the value in an integer-property verification on ItemElements.Count.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    public class DateTimePickerClockItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DateTimePickerClockIntegerPropertyVerification(ControlElement, Value, "ItemElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement clockElement = (FrameworkElement)currentElement;
            IDateTimePickerClock clock = clockElement.CastAs<IDateTimePickerClock>();

            int itemCount = clock.ItemElements.Count;

            // The tag is fixed rather than read from the element, since this task handles only the
            // clock.
            base.Initialize("datetimepickerclock", clockElement, itemCount);

            // Returns true for every clock, since a count always has a value, including zero.
            return true;
        }

        #endregion
    }
}
