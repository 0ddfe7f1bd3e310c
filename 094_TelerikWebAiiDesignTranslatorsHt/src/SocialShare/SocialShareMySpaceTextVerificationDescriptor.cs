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
    /// The sentence template braces name the CompareType and SocialShareMySpaceText properties, so
    /// renaming either property breaks the sentence binding.
    /// </summary>
    [SentenceAttribute("SocialShareMySpace text", "SocialShareMySpace text {CompareType} {SocialShareMySpaceText}")]
    [Serializable]
    [DataContract(Name="SocialShareMySpaceTextVerificationDescriptor")]
    public class SocialShareMySpaceTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Holds the expected text, which is compared against the text read from the live button.
        /// </summary>
        string socialShareMySpaceText;

        /// <summary>
        /// Registers the control name against SocialShareMySpace so the step targets that custom
        /// control type.
        /// </summary>
        public SocialShareMySpaceTextVerificationDescriptor(Element mySpace, string value)
            : base(mySpace)
        {
            this.socialShareMySpaceText = value;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(SocialShareMySpace));
        }

        /// <summary>
        /// Parameterless constructor, used when the descriptor is created without an element, such
        /// as on deserialization.
        /// </summary>
        public SocialShareMySpaceTextVerificationDescriptor()
            : base()
        { }

        /// <summary>
        /// The DataMember name and the string keys used in ExtractData, Verify, ToCode and
        /// OnSentenceLoad must all stay "SocialShareMySpaceText", or saved steps and extracted
        /// values stop matching.
        /// </summary>
        [Description("The SocialShare MySpace button text to verify.")]
        [Category("Behavior")]
        [DataMember(Name = "SocialShareMySpaceText")]
        [DataDriven]
        [SentenceParam("SocialShareMySpaceText?", IsExtractedValue = true)]
        public string SocialShareMySpaceText
        {
            get { return socialShareMySpaceText; }
            // Raises the change notification with the property name so bound editors refresh.
            set { socialShareMySpaceText = value; OnPropertyChanged("SocialShareMySpaceText"); }
        }

        protected override string Description
        {
            get
            {
                // An extraction step has no expected value to show, so only the bare label is
                // returned.
                if (this.StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareMySpace text";
                }

                // The operator is wrapped in single quotes, giving for example:
                // RadSocialShareMySpace text 'Exact' 'Share'.
                return string.Format("RadSocialShareMySpace text {0} '{1}'.", '\'' + CompareType.ToString() + '\'', SocialShareMySpaceText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: text by operator '{1}' verification failed!", "RadSocialShareMySpace", this.CompareType);
            }
        }
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[1] { new SocialShareMySpaceTextQuickTask() };
        }


        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // ExtractData is usally an action the fetches data from the remote executing state. 
            // This method does not have to get overriden unless the descriptor
            //   * Has an associated UI element (like controls with a table element)
            //   * Has data that needs to be extracted by executing an action on the remote browser (like intellisense data lookup)

            string socialShareMySpaceText = this.ControlElement.As<SocialShareMySpace>().Text;

            // add the extracted data to the valueStore to be used later on
            dataStore.Add("SocialShareMySpaceText", socialShareMySpaceText);
        }

        /// <summary>
        /// The expected value is bound first, because a data-driven run can replace the stored text
        /// with a row value.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // first, bind all the properties
            string socialShareMySpaceText = this.BindData<string>("SocialShareMySpaceText");

            // bind the extracted design time data
            string originalSocialShareMySpaceText = dataStore.GetValue<string>("SocialShareMySpaceText");

            // Generate a verification result or failure depending on the results of the verification
            return GenerateVerificationResult(originalSocialShareMySpaceText, socialShareMySpaceText);
        }

        public override void ToCode()
        {
            // Text is the button's property; the step's property passed here must match the data
            // key, so that generated code reads the same value.
            this.ToCode(typeof(SocialShareMySpace), "Text", "SocialShareMySpaceText");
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
            if (context.HasLiveDescriptor && ((!context.Params["SocialShareMySpaceText"].IsSet)))
            {
                // The current operator is copied alongside the text so the sentence shows a
                // complete comparison.
                context.Params["CompareType"].Value = CompareType;

                context.Params["SocialShareMySpaceText"].Value = this.ControlElement.As<SocialShareMySpace>().Text;
            }
        }

        #endregion
    }
}
