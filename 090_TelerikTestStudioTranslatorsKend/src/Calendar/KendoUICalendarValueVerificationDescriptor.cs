/*
 * Verifies the Kendo calendar's value string using a configurable string comparison (CompareType)
 * rather than an is / is-not flag. ExtractData stores the control's CalendarValue under the key
 * "CalendarValue". Verify compares it with the BindData-resolved expected value through
 * CompareUtils.StringCompare. ToCode emits a ControlAssert().StringValue call that carries the
 * property name, the bound-data code and the comparison type.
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
    [DataContract(Name = "KendoUICalendarValueVerificationDescriptor")]
    public class KendoUICalendarValueVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        private string calendarValue;

        /// <summary>
        /// Passing "KendoCalendar" as the target sets both ControlName and the display prefix to
        /// that text. No element is registered, so ControlElement stays null until one is added.
        /// </summary>
        public KendoUICalendarValueVerificationDescriptor()
            : base("KendoCalendar")
        {
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoCalendar));
        }

        /// <summary>
        /// Uses the element-only base constructor. ControlName is derived from the descriptor type
        /// by KendoUILocator, and the prefix stays empty until CustomPrefix is first read.
        /// </summary>
        public KendoUICalendarValueVerificationDescriptor(Element kendoCalendar, string calendarValue)
            : base(kendoCalendar)
        {
            this.calendarValue = calendarValue;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoCalendar));
        }

        [Description("Get the value of the calendar.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "CalendarValue")]
        public string CalendarValue
        {
            get
            {
                return this.calendarValue;
            }

            set
            {
                this.calendarValue = value;
                OnPropertyChanged("CalendarValue");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "calendarValue";
                }
                else
                {
                    // CompareType is formatted by its enum name.
                    return string.Format("Calendar value '{0}' '{1}'", this.CompareType, this.CalendarValue);
                }
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string val = this.ControlElement.As<KendoCalendar>().CalendarValue;
            dataStore.Add("CalendarValue", val);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Calendar value verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[]
            {
                new CalendarValueQuickTask()
            };
        }

        /// <summary>
        /// The single-argument overload used here is the string-comparer one, so CompareType
        /// decides the outcome.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("CalendarValue");
            string expectedValue = BindData<string>("CalendarValue");

            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The two-argument overload in the string-comparer base builds the arguments from the
            // property name, its BindDataCode and CompareType.
            this.ToCode(typeof(KendoCalendar), "CalendarValue");
        }
    }
}
