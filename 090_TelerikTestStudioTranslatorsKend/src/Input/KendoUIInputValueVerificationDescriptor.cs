/*
 * Verifies or extracts a Kendo input's value as a string comparison step. ExtractData reads the
 * live InputValue into the value store under "Value", and Verify compares it with the expected
 * Value resolved through data binding. ToCode emits the same check on InputValue. The sentence
 * hooks fill the editor with the stored compare type and, when an element is attached, its current
 * value. KendoUIInputValueQuickTask creates this descriptor with a value it has already read.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.UI;
using System.Runtime.Serialization;


using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    [Serializable]
    [DataContract(Name = "KendoUIInputValueVerificationDescriptor")]
    [Sentence("Input Value", "Input{CompareType}{Value}")]
    public class KendoUIInputValueVerificationDescriptor : KendoUIStringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        // private fields
        string inputValue;

        public KendoUIInputValueVerificationDescriptor(Element input, string value)
            : base(input)
        {
            inputValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public KendoUIInputValueVerificationDescriptor()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }


        /// <summary>
        /// The expected value; the DataMember name and the sentence parameter both use "Value", and
        /// it is marked as the extracted value.
        /// </summary>
        [Category("Behavior")]
        [Description("The KendoInput control value.")]
        [DataMember(Name = "Value")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        public string Value
        {
            get { return inputValue; }
            set
            {
                inputValue = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Extraction steps show just "value"; other steps quote the compare type and expected
        /// value, as in "value '&lt;compare type&gt;' '42'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                string failWarningText = string.Empty;
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("{0}value", failWarningText);
                else
                    return string.Format("{0}value '{1}' '{2}'.", failWarningText, this.CompareType, this.Value);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: input 'Value' verification failed", "KendoInput");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new KendoUIInputValueQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoInput element = ControlElement.As<KendoInput>();


            // Stored under the same key Verify reads back, so the key string must match in both
            // places.
            dataStore.Add("Value", element.InputValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes from BindData and the actual value from the store filled by
            // ExtractData; the base class's GenerateVerificationResult compares them.
            string expectedText = this.BindData<string>("Value");
            string actualText = dataStore.GetValue<string>("Value");

            return GenerateVerificationResult(actualText, expectedText);
        }

        public override void ToCode()
        {
            // Passes the control type, the control property read at run time and this descriptor's
            // property that holds the expected value.
            ToCode(typeof(KendoInput), "InputValue", "Value");
        }

        /// <summary>
        /// Empty hook, and so is OnParameterChanged: neither supplies extra editor data.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// The stored comparison is shown. Only a live descriptor is pre-filled with the input's
        /// current value.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["CompareType"].Value = CompareType;

            if (context.HasLiveDescriptor)
            {
                KendoInput control = ControlElement.As<KendoInput>();

                // Pre-fills the editor with InputValue read now, not the stored Value.
                context.Params["Value"].Value = control.InputValue;
            }
        }
    }
}
