using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    /// <summary>
    /// The sentence template braces name the CompareType and SocialShareRedditText properties, so
    /// renaming either property breaks the sentence binding.
    /// </summary>
    [SentenceAttribute("SocialShareReddit text", "SocialShareReddit text {CompareType} {SocialShareRedditText}")]
    [Serializable]
    [DataContract(Name="SocialShareRedditTextVerificationDescriptor")]
    public class SocialShareRedditTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected text, which is compared against the text read from the live button.
        /// </summary>
        string socialShareRedditText;

        /// <summary>
        /// Registers the control name against SocialShareReddit so the step targets that custom
        /// control type.
        /// </summary>
        public SocialShareRedditTextVerificationDescriptor(Element reddit, string value)
            : base(reddit)
        {
            this.socialShareRedditText = value;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareReddit));
        }

        /// <summary>
        /// Parameterless constructor, used when the descriptor is created without an element, such
        /// as on deserialization.
        /// </summary>
        public SocialShareRedditTextVerificationDescriptor()
            : base()
        { }

        /// <summary>
        /// The DataMember name and the string keys used in ExtractData, Verify, ToCode and
        /// OnSentenceLoad must all stay "SocialShareRedditText", or saved steps and extracted
        /// values stop matching.
        /// </summary>
        [Description("The SocialShare Reddit button text to verify.")]
        [Category("Behavior")]
        [DataMember(Name = "SocialShareRedditText")]
        [DataDriven]
        [SentenceParam("SocialShareRedditText?", IsExtractedValue = true)]
        public string SocialShareRedditText
        {
            get { return socialShareRedditText; }
            // Raises the change notification with the property name so bound editors refresh.
            set { socialShareRedditText = value; OnPropertyChanged("SocialShareRedditText"); }
        }

        protected override string Description
        {
            get
            {
                // An extraction step has no expected value to show, so only the bare label is
                // returned.
                if (this.StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareReddit text";
                }

                // The operator is wrapped in single quotes, giving for example:
                // RadSocialShareReddit text 'Exact' 'Share'.
                return string.Format("RadSocialShareReddit text {0} '{1}'.", '\'' + CompareType.ToString() + '\'', SocialShareRedditText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareReddit", this.CompareType);
            }
        }
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[1] { new SocialShareRedditTextQuickTask() };
        }


        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // ExtractData is usally an action the fetches data from the remote executing state. 
            // This method does not have to get overriden unless the descriptor
            //   * Has an associated UI element (like controls with a table element)
            //   * Has data that needs to be extracted by executing an action on the remote browser (like intellisense data lookup)

            string socialShareRedditText = this.ControlElement.As<SocialShareReddit>().Text;

            // add the extracted data to the valueStore to be used later on
            dataStore.Add("SocialShareRedditText", socialShareRedditText);
        }

        /// <summary>
        /// The expected value is bound first, because a data-driven run can replace the stored text
        /// with a row value.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // first, bind all the properties
            string socialShareRedditText = this.BindData<string>("SocialShareRedditText");

            // bind the extracted design time data
            string originalSocialShareRedditText = dataStore.GetValue<string>("SocialShareRedditText");

            // Generate a verification result or failure depending on the results of the verification
            return GenerateVerificationResult(originalSocialShareRedditText, socialShareRedditText);
        }

        public override void ToCode()
        {
            // Text is the button's property; the step's property passed here must match the data
            // key, so that generated code reads the same value.
            this.ToCode(typeof(SocialShareReddit), "Text", "SocialShareRedditText");
        }


        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // Fills in the parameters from the live button only when the text parameter is still
            // unset, so a value the user entered is never overwritten.
            if (context.HasLiveDescriptor && ((!context.Params["SocialShareRedditText"].IsSet)))
            {
                // The current operator is copied alongside the text so the sentence shows a
                // complete comparison.
                context.Params["CompareType"].Value = CompareType;

                context.Params["SocialShareRedditText"].Value = this.ControlElement.As<SocialShareReddit>().Text;
            }
        }

        #endregion
    }
}
