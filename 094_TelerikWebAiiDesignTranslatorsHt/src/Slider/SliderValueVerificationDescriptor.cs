/*
 * Checks whether a RadSlider's CurrentValue is or is not an expected decimal. ExtractData stores
 * the live value, Verify compares it for exact equality with the bound expected value under the
 * is/is-not sense, and ToCode emits the same check against CurrentValue. The quick task supplies
 * the expected value from the live slider.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    [Serializable]
    [DataContract(Name = "SliderValueVerificationDescriptor",
                 Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    public class SliderValueVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private decimal expectedValue;

        /// <summary>
        /// Leaves the expected value at 0 and does not register RadSlider under ControlName.
        /// </summary>
        public SliderValueVerificationDescriptor()
        {
        }

        public SliderValueVerificationDescriptor(Element radSlider, decimal expectedValue)
            : base(radSlider)
        {
            this.expectedValue = expectedValue;
            // Registers RadSlider, the type that ExtractData converts the element into in order to
            // read CurrentValue.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        /// <summary>
        /// Serialised as "SliderValue". The same name is the store key.
        /// </summary>
        [SentenceParam(IsExtractedValue = true)]
        [Description("Current value of the Slider.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name="SliderValue")]
        public decimal SliderValue
        {
            get { return expectedValue; }
            set { expectedValue = value; OnPropertyChanged("SliderValue"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "current value";
                }

                // Formats the field directly rather than going through BindData, so a data-bound
                // value is not shown here.
                return string.Format("current value {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.expectedValue.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadSlider value verification failed";
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live CurrentValue is stored under the same key that Verify reads as a decimal.
            dataStore.Add(
                "SliderValue",
                this.ControlElement.As<RadSlider>().CurrentValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData, while the found value is the one that
            // ExtractData stored.
            decimal expectedValue = BindData<decimal>("SliderValue");
            decimal foundValue = dataStore.GetValue<decimal>("SliderValue");
            // This is exact decimal equality. With an expected value of 5 and a found value of 5,
            // the check passes under Is and fails under Is not. With 5.0 against 5.01, it fails
            // under Is.
            return new VerificationResult((foundValue == expectedValue) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{    new SliderValueQuickTask()};
        }

        public override void ToCode()
        {
            // Emits a check of the RadSlider CurrentValue property against SliderValue (or the data
            // column bound to it).
            base.ToCode(
                typeof(RadSlider),
                "CurrentValue",
                this.BindDataCode("SliderValue"));
        }
    }
}
