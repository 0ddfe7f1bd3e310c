/*
 * Compares one bound of a RadSlider's selection range, either Start or End, numerically against an
 * expected value using the inherited CompareType. SelectionType picks which bound ExtractData
 * reads and which property ToCode names. Verify compares the stored bound with the expected value
 * after converting both to double. In the designer, OnParameterChanged fills in the live bound
 * whenever the chosen type changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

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
    [Sentence("Slider selection values", "Verify Slider {SelectionType} {CompareType} {SelectionValue}")]
    [DataContract(Name = "SliderSelectionValuesVerification",
                 Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    public class SliderSelectionValuesVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Selects the bound, and so the slider property, that the descriptor reads.
        /// </summary>
        private SliderSelectionValueType type;
        private decimal selectedValue;

        /// <summary>
        /// Unlike the other slider descriptors, this parameterless constructor also registers
        /// RadSlider under ControlName.
        /// </summary>
        public SliderSelectionValuesVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        public SliderSelectionValuesVerificationDescriptor(
            Element radSlider,
            SliderSelectionValueType type,
            decimal value) : base(radSlider)
        {
            this.type = type;
            this.selectedValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        [SentenceParam("type?", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        [Description("The selection type.")]
        public SliderSelectionValueType SelectionType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("SelectionType"); }
        }

        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        [DataMember]
        [Category("Behavior")]
        [Description("Selection value of the Slider.")]
        public decimal SelectionValue
        {
            get
            {
                return this.selectedValue;
            }
            set
            {
                selectedValue = value;
                OnPropertyChanged("SelectionValue");
            }
        }

        protected override String Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // Extraction only names the bound it reads, for example "selection 'End'".
                    return string.Format(@"selection '{0}'", this.SelectionType);
                }

                return string.Format(
                    @"selection '{0}' '{1}' '{2}'.",
                    SelectionType,
                    CompareType,
                    SelectionValue);
            }
        }

        protected override String FailureMessage
        {
            get
            {
                // The failure text names the bound and the comparison but not the expected number.
                return String.Format(@"{0}: selection '{1}' '{2}' verification failed",
                            "RadSlider",
                            this.SelectionType,
                            this.CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSlider slider = this.ControlElement.As<RadSlider>();

            // Stays 0 for any SelectionType other than Start or End, because the switch has no
            // default case.
            decimal value = 0;

            switch (SelectionType)
            {
                case SliderSelectionValueType.Start:
                    value = slider.SelectionStart;
                    break;
                case SliderSelectionValueType.End:
                    value = slider.SelectionEnd;
                    break;
            }

            // The key "SelectionType" holds the numeric bound, not the type. Verify reads the same
            // key back as a decimal.
            dataStore.Add("SelectionType", value);
        }

        /// <summary>
        /// Compares the extracted bound with the expected value using the chosen CompareType.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is obtained through BindData for SelectionValue, not read
            // straight from the field.
            decimal expectedValue = BindData<decimal>("SelectionValue");
            decimal foundValue = dataStore.GetValue<decimal>("SelectionType");

            // Both values are cast to double, so decimals with more digits than a double can hold
            // are compared after rounding. For example, with an expected value of 2.5 and a found
            // value of 2.5, an equality comparison passes.
            return new VerificationResult(
                CompareUtils.NumberCompare((double)foundValue, (double)expectedValue, this.CompareType),
                FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the Start and End tasks. Each one returns false from Initialize unless a
            // selection range is enabled.
            return new IQuickTask[]{    new SliderSelectionStart(),
                                        new SliderSelectionEnd()};
        }

        public override void ToCode()
        {
            // Builds the property name from the enum: Start gives "SelectionStart" and End gives
            // "SelectionEnd". These are the same RadSlider properties that ExtractData reads.
            base.ToCode(
                typeof(RadSlider),
                "Selection" + this.SelectionType,
                "SelectionValue");
        }

        /// <summary>
        /// No extended editor information is supplied, so this returns at once.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            return;
        }

        public void OnParameterChanged(
            SentenceParam param,
            Sentence context)
        {
            // Acts only on a live descriptor when the SelectionType parameter changes. It rewrites
            // CompareType with the current value and preloads SelectionValue from the live slider,
            // so switching to End shows the current SelectionEnd. Any other type leaves
            // SelectionValue as it is.
            if (context.HasLiveDescriptor && param.Property.Name == "SelectionType")
            {
                RadSlider slider = this.ControlElement.As<RadSlider>();

                context.Params["CompareType"].Value = this.CompareType;
                switch ((SliderSelectionValueType)param.Value)
                {
                    case SliderSelectionValueType.Start:
                        context.Params["SelectionValue"].Value = slider.SelectionStart;
                        break;
                    case SliderSelectionValueType.End:
                        context.Params["SelectionValue"].Value = slider.SelectionEnd;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Nothing is prepared when the sentence loads.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            return;
        }
    }
}
