/*
 * Offers a quick check of a date-time picker clock's title. Initialize reads Title from the clock
 * and seeds the base task with the datetimepickerclock tag and that text. GetTask then wraps it in
 * a clock string-property verification on Title.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    public class DateTimePickerClockTitleQuickTask : RadControlPropertyQuickTask
    {
        #region Overrides

        protected override string PropertyDescription
        {
            get { return "title"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DateTimePickerClockStringPropertyVerification(ControlElement, Value, "Title", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement clockElement = (FrameworkElement)currentElement;
            IDateTimePickerClock clock = clockElement.CastAs<IDateTimePickerClock>();

            string title = clock.Title;

            base.Initialize("datetimepickerclock", clockElement, title);

            // Returns true even for a null or empty title, so an empty title can still be checked.
            return true;
        }

        #endregion
    }
}
