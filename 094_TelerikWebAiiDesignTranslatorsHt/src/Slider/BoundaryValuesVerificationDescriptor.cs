/*
 * Verifies a RadSlider's minimum or maximum bound against an expected number. BoundaryType and
 * BoundaryValue are serializable, data-driven properties that raise change notifications.
 * ExtractData reads the live bound chosen by BoundaryType into the value store, and Verify
 * compares it with the expected value using the inherited CompareType. In the designer,
 * OnParameterChanged refills the expected number from the live slider whenever the bound type
 * changes. GetQuickTasks offers the minimum and maximum quick tasks that start this descriptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    [DataContract(Name = "BoundaryValuesVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    [SentenceAttribute("Slider boundary values", "Verify Slider {BoundaryType} {CompareType} {BoundaryValue}")]
    [Serializable()]
    public class BoundaryValuesVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private SliderBoundaryValueType type;
        private Decimal boundary;

        public BoundaryValuesVerificationDescriptor() : base() 
        {
            // Both constructors add the same mapping of ControlName to RadSlider, so a descriptor
            // created either way targets the slider type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        public BoundaryValuesVerificationDescriptor(Element radSlider, SliderBoundaryValueType type, Decimal boundary)
            : base(radSlider)
        {
            this.type = type;
            this.boundary = boundary;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        [DataMember()]
        [Description("The Slider boundary type.")]
        [Category("Behavior")]
        [SentenceParamAttribute("type?", IsExtractedValue = true)]
        [DataDriven]
        public SliderBoundaryValueType BoundaryType
        {
            get { return this.type; }
            set
            {
                this.type = value;
                OnPropertyChanged("BoundaryType");
            }
        }

        [DataMember()]
        [Description("The Slider boundary value.")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParamAttribute("value?", IsExtractedValue = true)]
        public Decimal BoundaryValue
        {
            get { return this.boundary; }
            set
            {
                this.boundary = value;
                OnPropertyChanged("BoundaryValue");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only name the bound, for example "'Minimum' value".
                // Verification steps add the comparison and the expected number, for example
                // BoundaryType Maximum with expected value 100 gives "'Maximum' value
                // '<CompareType>' '100'.".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' value", BoundaryType);

                return String.Format("'{0}' value '{1}' '{2}'.",
                    BoundaryType, CompareType, BoundaryValue.ToString());
            }
        }

        protected override string FailureMessage
        {
            get 
            {
                return String.Format("{0}: '{1}' value '{2}'" +
                                " verification failed",
                                "RadSlider", BoundaryType.ToString(), CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSlider slider = ControlElement.As<RadSlider>();
            // Any BoundaryType other than Minimum or Maximum leaves 0 in the store.
            decimal value = 0;
            switch (BoundaryType)
            {
                case SliderBoundaryValueType.Minimum:
                    value = slider.MinimumValue;
                    break;
                case SliderBoundaryValueType.Maximum:
                    value = slider.MaximumValue;
                    break;

            }
            // The live number is stored under the key "BoundaryType", not "BoundaryValue". Verify
            // reads the same key, so both must change together.
            dataStore.Add("BoundaryType", value);
        }

        /// <summary>
        /// Passes when the live bound satisfies the selected comparison type against the expected value.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData under the BoundaryValue property name,
            // which is marked DataDriven.
            Decimal beforeEditBoundary = BindData<Decimal>("BoundaryValue");
            Decimal boundary = dataStore.GetValue<Decimal>("BoundaryType");

            // The live bound goes first and the expected value second, both cast from decimal to
            // double. For example, a live maximum of 100 checked against an expected 50 calls
            // NumberCompare(100.0, 50.0, CompareType).
            return new VerificationResult(CompareUtils.NumberCompare((double)boundary, (double)beforeEditBoundary, CompareType), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new MinimumValueQuickTask(),
                new MaximumValueQuickTask()
            };
        }

        public override void ToCode()
        {
            
            // The member name is built from the enum name: Maximum gives "MaximumValue", which
            // matches the RadSlider property that ExtractData reads. Renaming either one breaks
            // the generated code.
            base.ToCode(typeof(RadSlider), BoundaryType.ToString() + "Value", "BoundaryValue");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }


        public void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Reacts only for a live sentence and only when the bound-type parameter itself
            // changed; edits to other parameters are ignored.
            if (context.HasLiveDescriptor && param.Property.Name == "BoundaryType")
            {
                RadSlider slider = ControlElement.As<RadSlider>();
                SliderBoundaryValueType value = (SliderBoundaryValueType)param.Value;
                // CompareType is written back with the descriptor's current value. BoundaryValue
                // is then replaced with the live bound for the newly chosen type; for example,
                // switching to Minimum on a slider whose minimum is 0 sets the value to 0.
                context.Params["CompareType"].Value = CompareType;
                switch (value)
                {
                    case SliderBoundaryValueType.Minimum:
                        context.Params["BoundaryValue"].Value = slider.MinimumValue;
                        break;
                    case SliderBoundaryValueType.Maximum:
                        context.Params["BoundaryValue"].Value = slider.MaximumValue;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            
        }
    }
}
