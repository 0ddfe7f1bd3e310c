/*
 * Checks a date-time picker clock's Title string. The description word title maps to the property
 * Title; it is also the default description and the name DateTimePickerClockTitleQuickTask passes
 * in. GetValueByProperty reads Title from the clock when the check runs, and any other stored
 * property name throws.
 */
using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    [Serializable]
    [DataContract(Name = "DateTimePickerClockStringPropertyVerification")]
    [Sentence("Clock Text", "{PropertyDescription}{Comparison}{Value}")]
    public class DateTimePickerClockStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public DateTimePickerClockStringPropertyVerification()
            : base("datetimepickerclock", typeof(IDateTimePickerClock))
        {
        }

        public DateTimePickerClockStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("datetimepickerclock", element, value, typeof(IDateTimePickerClock), propertyName, propertyDescription)
        {
        }

        #endregion Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The title task is the only one offered, and it passes the single property name
            // handled below.
            return new IQuickTask[] { new DateTimePickerClockTitleQuickTask() };
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value Title must match the case label in GetValueByProperty exactly.
            DescriptionPropertyReference["title"] = "Title";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // New verifications start with title as their description, which maps to Title.
            DefaultSentenceLoadParameters["PropertyDescription"] = "title";
        }

        /// <summary>
        /// Returns the clock's current Title for comparison with the expected string.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IDateTimePickerClock dateTimePickerClock = ControlElement.CastAs<IDateTimePickerClock>();

            switch (PropertyName)
            {
                case "Title":
                    return dateTimePickerClock.Title;
            }

            // Reached for any property other than Title, so a new clock string property needs a
            // case above and a mapping entry.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}
