/*
 * Verifies a RadSlider's small or large change step against an expected number. ChangeType and
 * ChangeValue are serializable, data-driven properties. ExtractData stores the live step picked by
 * ChangeType, and Verify compares it with the expected value using the inherited CompareType. In
 * the designer, OnParameterChanged reloads the expected step from the live slider when the step
 * type changes. GetQuickTasks offers the small-change and large-change quick tasks.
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
    [DataContract(Name = "ChangeValuesVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSlider")]
    [Serializable()]
    [SentenceAttribute("Slider change values", "Verify Slider {ChangeType} {CompareType} {ChangeValue}")]
    public class ChangeValuesVerificationDescriptor: NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private SliderChangeValueType type;
        private Decimal change;

        public ChangeValuesVerificationDescriptor() : base() 
        {
            // Both constructors add the same mapping of ControlName to RadSlider.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        public ChangeValuesVerificationDescriptor(Element radSlider, SliderChangeValueType type, Decimal change)
            : base(radSlider)
        {
            this.type = type;
            this.change = change;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlider));
        }

        [DataMember()]
        [Description("The change step value type.")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParamAttribute("type?", IsExtractedValue = true)]
        public SliderChangeValueType ChangeType
        {
            get { return this.type; }
            set
            {
                this.type = value;
                OnPropertyChanged("ChangeType");
            }
        }

        [DataMember()]
        [Description("The change step value.")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParamAttribute("value?", IsExtractedValue = true)]
        public Decimal ChangeValue
        {
            get { return this.change; }
            set
            {
                this.change = value;
                OnPropertyChanged("ChangeValue");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only name the step type, for example "'Small' change".
                // Verification adds the comparison and the expected number, for example Large with
                // 10 gives "'Large' change '<CompareType>' '10'.".
                if(StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' change", ChangeType);
                
                return String.Format("'{0}' change '{1}' '{2}'.", 
                ChangeType, CompareType, ChangeValue.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: {1} change '{2}'" +
                               " verification failed",
                               "RadSlider", ChangeType.ToString(), CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadSlider slider = ControlElement.As<RadSlider>();
            // A ChangeType other than Small or Large stores 0.
            decimal change = 0;
            switch (ChangeType)
            {
                case SliderChangeValueType.Small:
                    change = slider.SmallChange;
                    break;
                case SliderChangeValueType.Large:
                    change = slider.LargeChange;
                    break;

            }
            // The live step is stored under the key "ChangeType", and Verify reads that same key
            // back.
            dataStore.Add("ChangeType", change);
        }

        /// <summary>
        /// Compares the live value with the expected value using the chosen comparison type.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected step comes through BindData under the ChangeValue property name, which
            // is marked DataDriven.
            Decimal changeValue = BindData<Decimal>("ChangeValue");
            Decimal beforeChangeValue = dataStore.GetValue<Decimal>("ChangeType");

            // Despite its name, beforeChangeValue holds the live step and goes first; the expected
            // step goes second. For example, a live SmallChange of 1 against an expected 2 calls
            // NumberCompare(1.0, 2.0, CompareType).
            return new VerificationResult(CompareUtils.NumberCompare((double)beforeChangeValue, (double)changeValue, CompareType), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new SmallChangeQuickTask(),
                new LargeChangeQuickTask()
            };
        }

        public override void ToCode()
        {
            // The member name is built from the enum name: Small gives "SmallChange", which
            // matches the RadSlider property read in ExtractData.
            base.ToCode(typeof(RadSlider), ChangeType.ToString() + "Change", "ChangeValue");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }


        public void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Acts only in a live sentence and only when the step-type parameter changed.
            if (context.HasLiveDescriptor && param.Property.Name == "ChangeType")
            {
                RadSlider slider = ControlElement.As<RadSlider>();
                SliderChangeValueType value = (SliderChangeValueType)param.Value;

                // CompareType is written back unchanged, then ChangeValue takes the live step for
                // the new type; for example, switching to Large on a slider whose LargeChange is
                // 10 sets it to 10.
                context.Params["CompareType"].Value = CompareType;
                switch (value)
                {
                    case SliderChangeValueType.Small:
                        context.Params["ChangeValue"].Value = slider.SmallChange;
                        break;
                    case SliderChangeValueType.Large:
                        context.Params["ChangeValue"].Value = slider.LargeChange;
                        break;
                }
            }
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            
        }
    }
}
