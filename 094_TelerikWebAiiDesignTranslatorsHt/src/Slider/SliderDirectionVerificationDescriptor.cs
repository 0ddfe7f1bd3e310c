/*
 * Checks whether a RadSlider's direction is or is not a given SliderDirection. ExtractData stores
 * the live reversed flag, Verify maps that flag back to the enum and compares it with the expected
 * direction, and ToCode emits the same check as a boolean. The quick task supplies the expected
 * direction from the live slider.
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
    [DataContract(Name = "SliderDirectionVerification",
                 Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    public class SliderDirectionVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private SliderDirection direction;

        /// <summary>
        /// Leaves direction at the enum default and, unlike the other constructor, does not
        /// register RadSlider under ControlName.
        /// </summary>
        public SliderDirectionVerificationDescriptor()
        {
        }

        public SliderDirectionVerificationDescriptor(Element radSlider, SliderDirection direction)
            : base(radSlider)
        {
            this.direction = direction;
            // Maps ControlName to RadSlider, the type that ExtractData converts the element into.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        /// <summary>
        /// Despite its name, this property holds the SliderDirection enum and not a bool. It is
        /// serialized as "Direction", and its setter raises change notification under that name
        /// rather than under the property name.
        /// </summary>
        [
        SentenceParam(IsExtractedValue = true)]
        [Description("The Slider direction.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name="Direction")]
        public SliderDirection IsDirectionReversed
        {
            get { return direction; }
            set { direction = value; OnPropertyChanged("Direction"); }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps read the state without comparing it, so the description leaves
                // out is/is not and the value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "direction reversal state";
                }

                return string.Format("direction {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", IsDirectionReversed.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadSlider direction verification failed";
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the raw bool under "IsDirectionReversed". Verify reads that key as a bool, so
            // the key and the type have to stay in step with it.
            dataStore.Add(
                "IsDirectionReversed",
                this.ControlElement.As<RadSlider>().IsDirectionReversed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SliderDirection expectedValue = this.direction;
            // A stored true becomes Reversed. For example, an expected Reversed with a live flag
            // of false fails under Is and passes under Is not.
            SliderDirection foundValue = dataStore.GetValue<bool>("IsDirectionReversed") ?
                                        SliderDirection.Reversed :
                                        SliderDirection.Standard;
            // The result is plain equality, with the is/is-not sense applied.
            return new VerificationResult((foundValue == expectedValue) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{    new SliderDirectionQuickTask()};
        }

        public override void ToCode()
        {
            // Passes the expectation as a bool, matching the RadSlider property: Reversed gives
            // true and Standard gives false.
            base.ToCode(
                typeof(RadSlider),
                "IsDirectionReversed",
                this.IsDirectionReversed == SliderDirection.Reversed);
        }
    }
}
