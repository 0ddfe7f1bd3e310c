/*
 * Verifies the full date selected in a Kendo calendar against an expected DateTime, with an is /
 * is-not choice. ExtractData stores the control's CalendarFullDateValue under the key
 * "CalendarFullDateValue". Verify reads that value back, takes the expected value through
 * BindData, and compares the two exactly. ToCode emits the equivalent comparison into the
 * generated test, and the description reports a default date as "No date is selected".
 */
namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;

    [Serializable]
    [DataContract(Name = "KendoUICalendarFullDateValueVerificationDescriptor")]
    public class KendoUICalendarFullDateValueVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Defaults to 1/1/0001 (DateTime.MinValue), which Description treats as "no date".
        /// </summary>
        private DateTime calendarFullDateValue;

        public KendoUICalendarFullDateValueVerificationDescriptor(Element kendoCalendar, bool state, DateTime calendarFullDateValue)
            : base(kendoCalendar)
        {
            // true maps to Is and false to IsNot. This decides whether a match passes or fails.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.calendarFullDateValue = calendarFullDateValue;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoCalendar));
        }

        public KendoUICalendarFullDateValueVerificationDescriptor()
        {
        }

        [Description("Get the full date value of the calendar.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "CalendarFullDateValue")]
        public DateTime CalendarFullDateValue
        {
            get
            {
                return this.calendarFullDateValue;
            }

            set
            {
                this.calendarFullDateValue = value;
                OnPropertyChanged("CalendarFullDateValue");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "calendarFullDateValue";
                }
                else
                {
                    // new DateTime(1, 1, 1) equals DateTime.MinValue, the field's default. An
                    // unset expected date therefore reads as "No date is selected", whatever
                    // IsOrIsNot holds.
                    if (this.CalendarFullDateValue == new DateTime(1, 1, 1))
                    {
                        return string.Format("No date is selected");
                    }

                    // The date is formatted with DateTime's default ToString, so the text follows
                    // the current culture.
                    return string.Format("Calendar selected date value '{0}' '{1}'", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.CalendarFullDateValue);
                }
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Uses ControlElement, which returns null when no element is registered under
            // ControlName.
            DateTime val = this.ControlElement.As<KendoCalendar>().CalendarFullDateValue;
            dataStore.Add("CalendarFullDateValue", val);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Calendar full date value verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[]
            {
                new CalendarFullDateValueQuickTask()
            };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            DateTime actualValue = dataStore.GetValue<DateTime>("CalendarFullDateValue");
            // The expected value goes through BindData under the property name, matching the
            // DataDriven attribute on CalendarFullDateValue.
            DateTime expectedValue = BindData<DateTime>("CalendarFullDateValue");

            // DateTime equality compares ticks. Two values one millisecond apart fail an Is check
            // and pass an IsNot check.
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // This resolves to the three-argument base overload with a null value type. An unbound
            // DateTime value is written as DateTime.Parse("...") by GenCodeSnippetExpression.
            this.ToCode(typeof(KendoCalendar), "CalendarFullDateValue", this.BindDataCode("CalendarFullDateValue"));
        }
    }
}
