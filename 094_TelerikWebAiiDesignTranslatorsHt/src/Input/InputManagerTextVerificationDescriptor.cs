/*
 * Defines a test step that compares the Text of a RadInputManagerTextBox with an expected string,
 * using the string comparison inherited from StringComparerVerificationDescriptor. ExtractData
 * stores the live Text under the key "Value", and Verify reads that key back, so both calls must
 * work on the same store and ExtractData must run first. At design time the current text is
 * offered to the sentence editor, and it is copied into a sentence whose Value is still unset.
 * ToCode emits a check against RadInputManagerTextBox.Text.
 */
using System;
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
    [DataContract(Name="InputManagerTextVerificationDescriptor", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class InputManagerTextVerificationDescriptor : StringComparerVerificationDescriptor,
    IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected text behind Value; after the parameterless constructor it stays null
        /// until Value is assigned.
        /// </summary>
        private string inputValue;


        public InputManagerTextVerificationDescriptor(Element input, string value)
            : base(input)
        {
            this.inputValue = value;
            // Both constructors register RadInputManagerTextBox under ControlName, which ties the
            // step to that control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputManagerTextBox));
        }

        public InputManagerTextVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadInputManagerTextBox));
        }

        #region Properties

        [DataMember(Name = "Value")]
        [Category("Behavior"), Description("The RadInput control value.")]
        [SentenceParam("text?", IsExtractedValue = true)]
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
                // The operator name is wrapped in quotes by hand and the value by the format
                // string, so a compare step with value abc reads text 'op' 'abc'; an extraction
                // step only says text.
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
            // Stores the control's current Text under "Value", the key that Verify reads back.
            dataStore.Add("Value", this.ControlElement.As<RadInputManagerTextBox>().Text);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("Value");

            // The expected side comes from BindData for the "Value" property rather than from
            // inputValue directly; the actual side is what ExtractData stored.
            string targetValue = BindData<string>("Value");

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            // The generated code checks RadInputManagerTextBox.Text against this descriptor's
            // Value.
            this.ToCode(typeof(RadInputManagerTextBox), "Text", "Value");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = { new InputManagerTextQuickTask() };
            return tasks;
        }

        #region Extended Editor Info

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadInputManagerTextBox target = this.ControlElement.As<RadInputManagerTextBox>();

            // Value
            System.Collections.Generic.List<String> valueList = new System.Collections.Generic.List<string>();
            // The editor receives a one-item list with the current text, under the same name as
            // the parameter.
            valueList.Add(target.Text);

            valueStore.Add("Value", valueList);
        }
        #endregion

        public void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        { }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // This only prefills when a live control is attached and Value has not been set, so a
            // stored or typed value is never overwritten; CompareType is copied in the same step.
            if (context.HasLiveDescriptor && (!context.Params["Value"].IsSet))
            {
                context.Params["CompareType"].Value = this.CompareType;
                context.Params["Value"].Value = this.ControlElement.As<RadInputManagerTextBox>().Text;
            }
        }
        #endregion
    }
}
