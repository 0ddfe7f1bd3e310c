/*
 * Checks whether a RadSlider's Orientation is or is not an expected SliderOrientation. ExtractData
 * stores the live enum under "Orientation", Verify compares it with the expected value under the
 * is/is-not sense, and ToCode emits the equivalent typed property check. The quick task seeds the
 * expected value from the live slider.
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
    [DataContract(Name = "SliderOrientationVerificationDescriptor",
                 Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    public class SliderOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private SliderOrientation sliderOrientation;

        /// <summary>
        /// Leaves the orientation at the enum default and does not register RadSlider under
        /// ControlName.
        /// </summary>
        public SliderOrientationVerificationDescriptor()
        {
        }

        public SliderOrientationVerificationDescriptor(
            Element radSlider,
            SliderOrientation orientation)
            : base(radSlider)
        {
            this.sliderOrientation = orientation;
            // Registers RadSlider for ControlName, so that the generated code and ExtractData
            // treat the element as a slider.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        [SentenceParam(IsExtractedValue = true)]
        [Description("Slider orientation.")]
        [DataDriven]
        [DataMember(Name="Orientation")]
        [Category("Behavior")]
        public SliderOrientation Orientation
        {
            get { return sliderOrientation; }
            // The notification name matches both the property name and the DataMember name
            // "Orientation".
            set { sliderOrientation = value; OnPropertyChanged("Orientation"); }
        }

        protected override string Description
        {
            get
            {
                // An extraction step only reads the orientation, so the text has no comparison and
                // no value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "orientation";
                }

                return string.Format("orientation {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Orientation.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadSlider orientation verification failed";
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Orientation" is shared with Verify, which reads it back as
            // SliderOrientation, so both sides have to use the same type.
            dataStore.Add(
                "Orientation",
                this.ControlElement.As<RadSlider>().Orientation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SliderOrientation expectedValue = this.Orientation;
            // Reads the value with the enum type it was stored as. If the key or the type were
            // changed in only one of the two methods, this read would no longer match.
            SliderOrientation foundValue = dataStore.GetValue<SliderOrientation>("Orientation");
            // This is exact enum equality, with the is/is-not sense applied.
            return new VerificationResult((foundValue == expectedValue) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SliderOrientationQuickTask() };
        }

        public override void ToCode()
        {
            // The enum type is passed so that the generated check can compare the Orientation
            // property with a typed enum value.
            base.ToCode(
                typeof(RadSlider),
                "Orientation",
                typeof(SliderOrientation),
                this.Orientation);
        }
    }
}
