/*
 * Verifies or extracts the text of a Kendo input, in parallel with the value descriptor but
 * reading InputText under the key and property "Text". ExtractData stores the live text, and
 * Verify compares it with the data-bound expected Text. ToCode emits the same check, and the
 * sentence hooks pre-fill the editor. KendoUIInputTextQuickTask creates this descriptor with the
 * text it reads at that moment.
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
    [DataContract(Name = "KendoUITextValueVerificationDescriptor")]
    [Sentence("Input Text", "Input{CompareType}{Text}")]
    public class KendoUITextValueVerificationDescriptor : KendoUIStringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        // private fields
        string textValue;

        public KendoUITextValueVerificationDescriptor(Element input, string value)
            : base(input)
        {
            textValue = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public KendoUITextValueVerificationDescriptor()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        /// <summary>
        /// The DataMember name and the Sentence template use "Text", but the SentenceParam label is
        /// "value?", as in the value descriptor.
        /// </summary>
        [Category("Behavior")]
        [Description("The KendoInput control text.")]
        [DataMember(Name="Text")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        public string Text
        {
            get { return textValue; }
            set
            {
                textValue = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Extraction steps also show "value"; other steps quote the compare type and text after a
        /// leading space, as in " text '&lt;compare type&gt;' 'Hello'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                string failWarningText = string.Empty;
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("{0}value", failWarningText);
                else
                    return string.Format("{0} text '{1}' '{2}'.", failWarningText, this.CompareType, this.Text);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: input 'Text' verification failed", "KendoInput");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new KendoUIInputTextQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoInput element = ControlElement.As<KendoInput>();


            // The key "Text" must match the one Verify reads.
            dataStore.Add("Text", element.InputText);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected text is bound by property name and the actual text comes from
            // ExtractData's store; the base class produces the result.
            string expectedText = this.BindData<string>("Text");
            string actualText = dataStore.GetValue<string>("Text");

            return GenerateVerificationResult(actualText, expectedText);
        }

        public override void ToCode()
        {
            // Pairs the run-time property InputText with the expected-value property Text.
            ToCode(typeof(KendoInput), "InputText", "Text");
        }

        /// <summary>
        /// Empty hook, and so is OnParameterChanged: neither collects extra editor data.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Shows the stored comparison and pre-fills the text only when a live element is
        /// attached.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["CompareType"].Value = CompareType;

            if (context.HasLiveDescriptor)
            {
                KendoInput control = ControlElement.As<KendoInput>();

                // Pre-fills the editor with InputText read now, not the stored Text.
                context.Params["Text"].Value = control.InputText;
            }
        }
    }
}
