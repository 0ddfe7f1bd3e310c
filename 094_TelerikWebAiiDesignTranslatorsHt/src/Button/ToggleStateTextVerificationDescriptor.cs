/*
 * Checks a RadButton's toggle state text against an expected string, using the comparison chosen
 * by the base class's CompareType. ExtractData stores the live text under
 * "DescriptorToggleStateText", or stores a fixed message when the button is not a toggle button.
 * Verify pairs that stored value with the expected text and hands both to the base result builder.
 * The first time a live sentence loads, OnSentenceLoad fills the sentence's CompareType and text
 * parameters from the live button, using the same toggle-button test as ExtractData.
 */
#region Using Directives

using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using System.Runtime.Serialization;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    [Serializable]
    [DataContract(Name = "ToggleStateTextVerificationDescriptor")]
    [Sentence("Button ToggleStateText", "Button ToggleStateText " + "{CompareType}" + " {DescriptorToggleStateText}")]
    public class ToggleStateTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (1)

        private string buttonToggleStateText;

        #endregion Fields 

        #region Constructors (1)

        public ToggleStateTextVerificationDescriptor(Element button, string text)
            :
            base(button)
        {
            this.buttonToggleStateText = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        /// <summary>
        /// Registers RadButton as the target even without an element, leaving the expected text
        /// null.
        /// </summary>
        public ToggleStateTextVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        #endregion Constructors 

        #region Properties (2)

        [SentenceParam("text?", IsExtractedValue = true)]
        [Description("The RadButton text to verify.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "DescriptorToggleStateText")]
        public string DescriptorToggleStateText
        {
            get
            {
                return this.buttonToggleStateText;
            }
            set
            {
                this.buttonToggleStateText = value;
                this.OnPropertyChanged("DescriptorToggleStateText");
            }
        }


        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadButton toggle state text";

                // The compare type gets quotes added here and the text gets them from the format
                // string. A CompareType printing as C with the text On gives "RadButton toggle
                // state text 'C' 'On'.".
                return String.Format("RadButton toggle state text {0} '{1}'.",
                    '\'' + CompareType.ToString() + '\'',
                    DescriptorToggleStateText);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return
                    string.Format("{0}: toggle state text by operator '{1}' verification failed!", "RadButton",
                                  CompareType);
            }
        }

        #endregion Properties 

        #region Methods (8)

        // Public Methods 

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadButton b = this.ControlElement.As<RadButton>();

            // A non-toggle button stores a fixed message instead of text. A check run on one
            // therefore compares the expected text against that message, and it fails unless that
            // message was what was expected.
            if (b.ButtonType == RadButtonControlType.ToggleButton)
            {
                string _toggleStateText = b.ButtonToggleStateText;
                dataStore.Add("DescriptorToggleStateText", _toggleStateText);
            }
            else
            {
                dataStore.Add("DescriptorToggleStateText", "Button type is not 'Toggle button'");
            }


        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected text comes through BindData under the property's name, and the actual
            // text comes from the key ExtractData wrote. Both names must stay
            // "DescriptorToggleStateText".
            string _expectedToggleStateText = this.BindData<string>("DescriptorToggleStateText");
            string _toggleStateText = dataStore.GetValue<string>("DescriptorToggleStateText");

            // The actual text is passed first and the expected text second.
            return base.GenerateVerificationResult(_toggleStateText, _expectedToggleStateText);
        }

        public override void ToCode()
        {

            this.ToCode(
                typeof(RadButton), "ButtonToggleStateText", "DescriptorToggleStateText");

        }


        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }


        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Runs only for a sentence with a live descriptor whose text parameter is still unset,
            // so a value already entered is not overwritten.
            if (context.HasLiveDescriptor && !context.Params["DescriptorToggleStateText"].IsSet)
            {
                //Load and init all hidden parameters.
                RadButton b = this.ControlElement.As<RadButton>();

                context.Params["CompareType"].Value = CompareType;

                if (b.ButtonType == RadButtonControlType.ToggleButton)

                    context.Params["DescriptorToggleStateText"].Value = ControlElement.As<RadButton>().ButtonToggleStateText;
                else
                    context.Params["DescriptorToggleStateText"].Value = "Button type is not 'Toggle button'";
            }
        }


        #endregion Methods 
    }
}
