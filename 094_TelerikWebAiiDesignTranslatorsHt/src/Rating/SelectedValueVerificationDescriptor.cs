/*
 * Verifies a RadRating's selected value against an expected decimal, using a comparison chosen in
 * the sentence. ExtractData stores the live SelectedValue under the key SelectedValue. Verify
 * reads it back, takes the expected value through BindData under the same name and passes both to
 * GenerateVerificationResult. The SelectedValue property carries the expected value and is
 * editable, data-driven and serialized. OnSentenceLoad defaults the comparison to Equals and the
 * expected value to the live value when either one is unset.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "SelectedValueVerificationDescriptor")]
    [Sentence("RadRating value", "Verify selected value {CompareType} {SelectedValue}.")]
    public class SelectedValueVerificationDescriptor : DecimalComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected value behind SelectedValue. It is 0 after the parameterless
        /// constructor until it is assigned.
        /// </summary>
        private decimal selectedValue;

        /// <summary>
        /// Should only be used for deserializing.
        /// </summary>
        public SelectedValueVerificationDescriptor()
            : base()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        /// <summary>
        /// Called by the translator to create new instance of the descriptor with the proper values
        /// </summary>
        public SelectedValueVerificationDescriptor(Element ratingElement, decimal selectedValue)
            : base(ratingElement)
        {
            // The field is assigned directly, so construction raises no SelectedValue change
            // notification.
            this.selectedValue = selectedValue;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRating));
        }

        [ArtOfTest.Common.Design.Extensibility.SentenceParam("selectedValue?", IsExtractedValue = true)]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "SelectedValue")]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("The RadRating's value.")]
        public decimal SelectedValue
        {
            get { return this.selectedValue; }
            set
            {
                this.selectedValue = value;
                // The name string must match the property, which is the same name used by the
                // DataMember, BindData, the store key and the sentence parameter.
                this.OnPropertyChanged("SelectedValue");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show a generic label because the expected value is not
                // yet fixed.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected value";
                }

                // Example: SelectedValue 3.5 formats as selected value '<CompareType text>' '3.5',
                // and the decimal separator follows the current culture.
                return string.Format("selected value '{0}' '{1}'.", this.CompareType, this.SelectedValue);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: SelectedValue verification failed", "RadRating"); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectedValueQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRating rating = this.ControlElement.As<RadRating>();

            // The key must match the one Verify reads. The value is stored as decimal, the type
            // that GetValue later asks for.
            dataStore.Add("SelectedValue", rating.SelectedValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            decimal source = dataStore.GetValue<decimal>("SelectedValue");
            // The expected value is taken through BindData by property name instead of the field,
            // so a data binding on SelectedValue can take part.
            decimal target = this.BindData<decimal>("SelectedValue");

            return this.GenerateVerificationResult(source, target);
        }

        public override void ToCode()
        {
            // The RadRating property is named as a string, so it must keep matching the property
            // read in ExtractData.
            ToCode(typeof(RadRating), "SelectedValue");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // The comparison defaults to Equals only when it is unset, so a saved comparison
                // is kept.
                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = NumberCompareType.Equals;
                }

                if (!context.Params["SelectedValue"].IsSet)
                {
                    // The expected value is seeded from the live control, so a fresh sentence
                    // states the value currently selected.
                    RadRating rating = this.ControlElement.As<RadRating>();
                    context.Params["SelectedValue"].Value = rating.SelectedValue;
                }
            }
        }
    }
}
