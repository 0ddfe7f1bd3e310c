/*
 * Defines a test step that compares a RadInput's InputValue with an expected string, using the
 * inherited string comparison. ExtractData puts the live InputValue into the store under "Value",
 * and Verify reads it back against the result of BindData, so both calls must use the same store
 * in that order. At design time the current InputValue is offered as an editor suggestion and
 * copied into a sentence whose Value is still unset. This step has no quick tasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// This custom descriptor provides text verification capabilities
    /// to a RadInput control
    /// </summary>
    [SentenceAttribute("Input Text Comparison", "Verify Input Text {CompareType} {Value}")]
    [Serializable()]
    [DataContract(Name = "InputTextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class InputTextVerificationDescriptor : StringComparerVerificationDescriptor,
    IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected text; after the parameterless constructor it is null until Value is
        /// assigned.
        /// </summary>
        private string inputValue;


        public InputTextVerificationDescriptor(Element input, string value)
            : base(input)
        {
            this.inputValue = value;
            // Both constructors register RadInput under ControlName, which ties the step to that
            // control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        public InputTextVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInput));
        }

        #region Properties

        [DataMember(Name = "Value")]
        [Category("Behavior"), Description("The RadInput control value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        public string Value
        {
            get
            {
                return this.inputValue;
            }
            set
            {
                this.inputValue = value;
                this.OnPropertyChanged("Value");
            }
        }


        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "text";
                // With the value abc, a compare step reads text 'op' 'abc', with the operator name
                // quoted by hand; an extraction step only says text.
                return string.Format("text {0} '{1}'", '\'' + this.CompareType.ToString() + '\'', this.Value);
            }
        }



        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: input value by operator '{1}' verification failed!", "RadInput", this.CompareType);
            }
        }
        #endregion

        #region Access methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // InputValue, not Text, is read here, and ToCode emits the same property.
            dataStore.Add("Value", this.ControlElement.As<RadInput>().InputValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("Value");

            // The expected side is resolved by BindData for "Value" rather than read from
            // inputValue; the actual side is what ExtractData stored.
            string targetValue = BindData<string>("Value");

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(RadInput), "InputValue", "Value");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // The empty array means this comparison has no quick-task shortcuts.
            return new IQuickTask[] {};
        }
        #region Extended Editor Info

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadInput target = this.ControlElement.As<RadInput>();

            // Value
            System.Collections.Generic.List<String> valueList = new System.Collections.Generic.List<string>();
            // The editor receives a one-item list with the control's current InputValue.
            valueList.Add(target.InputValue);

            valueStore.Add("Value", valueList);
        }
        #endregion

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        { }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Prefills only when a live control is attached and Value is unset, so a stored value
            // is kept; CompareType is copied at the same time.
            if (context.HasLiveDescriptor && (!context.Params["Value"].IsSet))
            {
                context.Params["CompareType"].Value = this.CompareType;
                context.Params["Value"].Value = this.ControlElement.As<RadInput>().InputValue;
            }
        }
        #endregion
    }
}
