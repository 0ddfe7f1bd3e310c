/*
 * Checks an integer property of a date-time picker clock, namely the number of its item elements,
 * using a description-comparison-value sentence. The description word item count maps to the
 * property name ItemElements.Count. That name is also reached through the default description and
 * is the one DateTimePickerClockItemCountQuickTask passes in.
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
    [DataContract(Name = "DateTimePickerClockIntegerPropertyVerification")]
    [Sentence("Clock Count", "{PropertyDescription}{Comparison}{Value}")]
    public class DateTimePickerClockIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public DateTimePickerClockIntegerPropertyVerification()
            : base("datetimepickerclock", typeof(IDateTimePickerClock))
        {
        }

        public DateTimePickerClockIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("datetimepickerclock", element, value, typeof(IDateTimePickerClock), propertyName, propertyDescription)
        {
        }

        #endregion Constructors

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DateTimePickerClockItemCountQuickTask() };
        }

        #endregion

        #region Overrides

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value must equal the case label in GetValueByProperty exactly, including the
            // dot.
            DescriptionPropertyReference["item count"] = "ItemElements.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // New verifications start with item count, so the default maps to ItemElements.Count.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        /// <summary>
        /// Counts the clock's ItemElements when the check runs. Example: a clock showing 24 items
        /// returns 24, which is then compared with the expected value.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IDateTimePickerClock dateTimePickerClock = ControlElement.CastAs<IDateTimePickerClock>();

            switch (PropertyName)
            {
                case "ItemElements.Count":
                    return dateTimePickerClock.ItemElements.Count;
            }

            // Any property name other than ItemElements.Count ends here with an exception.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}
