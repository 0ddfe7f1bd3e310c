/*
 * Verifies a Kendo calendar's date value string against an expected string, with an is / is-not
 * choice. ExtractData reads DateValue from the targeted element, viewed as a KendoCalendar, into
 * the value store under the key "DateValue". Verify reads that key back and compares it with the
 * stored string using the base class's equality check. ToCode emits the same check as test code,
 * and GetQuickTasks offers a single quick task for it.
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
    [DataContract(Name = "KendoUICalendarDateValueVerificationDescriptor")]
    public class KendoUICalendarDateValueVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        private String dateValue;

        /// <summary>
        /// Leaves every field at its default. ControlName is then derived lazily from the
        /// descriptor type the first time it is read, and no element is registered.
        /// </summary>
        public KendoUICalendarDateValueVerificationDescriptor()
        { 
        }

        public KendoUICalendarDateValueVerificationDescriptor(Element calendarElement, bool value, String dateValue)
            : base(calendarElement)
        {
            // true maps to Is and false to IsNot. The flag later chooses between == and != in
            // Verify and in the generated code.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.dateValue = dateValue;
            // Maps the same key used for the element in Targets to the KendoCalendar wrapper type.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoCalendar));
        }

        [Description("The dave-value property of the currently selected element.")]
        [Category("Behavior")]
        [DataMember(Name = "DateValue")]
        public String DateValue
        {
            get
            {
                return this.dateValue;
            }

            set
            {
                this.dateValue = value;
                OnPropertyChanged("DateValue");
            }
        }

        protected override string Description
        {
            get
            {
                // For extraction steps, the description is only the name of the extracted value.
                // FriendlyDescription places it before "into DataBindVariable".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "dateValue";
                }

                return string.Format("\"date-value\" attribute '{0}' '{1}'", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.dateValue);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Calendar data-value verification failed";
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("DateValue", this.ControlElement.As<KendoCalendar>().DateValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is read straight from the field, not through BindData.
            string expectedValue = this.dateValue;
            string actualValue = dataStore.GetValue<string>("DateValue");

            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
           // The third argument selects the base ToCode overload that builds an == or !=
           // expression with no value type. The bound-data code is therefore emitted either as a
           // data statement or as a literal snippet.
           this.ToCode(typeof(KendoCalendar), "DateValue", this.BindDataCode("DateValue"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new DateValueQuickTask()
            };
        }
    }
}
