/*
 * Verification step for the text of the SocialShareTumblr button, compared using the inherited
 * CompareType. ExtractData stores the live Text under "SocialShareTumblrText", Verify compares
 * that stored value with the value bound to the same key, and ToCode emits the coded form. As an
 * IExtendedParamEditorInfo it also prefills the sentence editor: OnSentenceLoad copies the compare
 * type and the live text into the {CompareType} and {SocialShareTumblrText} parameters of the
 * Sentence template when the text is unset.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    [Serializable]
    [DataContractAttribute(Name = "SocialShareTumblrTextVerificationDescriptor")]
    [Sentence("SocialShareTumblr text", "SocialShareTumblr text {CompareType} {SocialShareTumblrText}")]
    public class SocialShareTumblrTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected button text. Assigning it through the property raises a change notification;
        /// the constructor assignment does not.
        /// </summary>
        private string socialShareTumblrText;

        public SocialShareTumblrTextVerificationDescriptor(Element tumblr, string value)
            : base(tumblr)
        {
            this.socialShareTumblrText = value;
            // Only this constructor registers SocialShareTumblr in TargetsCustomControlTypes; the
            // parameterless one below leaves that collection as the base class sets it.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(SocialShareTumblr));
        }

        // Must have parameterless constructor 
        public SocialShareTumblrTextVerificationDescriptor()
        {
        }

        [DataMember(Name = "SocialShareTumblrText")]
        [DataDriven()]
        [Category("Behavior")]
        [Description("The SocialShare Tumblr button text to verify.")]
        [SentenceParam("SocialShareTumblrText?", IsExtractedValue = true)]
        public string SocialShareTumblrText
        {
            get { return socialShareTumblrText; }
            set
            {
                this.socialShareTumblrText = value;
                OnPropertyChanged("SocialShareTumblrText");
            }
        }

        #region IVerificationDescriptor Members

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Otherwise, with an expected value of "Share"
                // the text reads RadSocialShareTumblr text '<compare type>' 'Share'.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareTumblr text";
                }

                return string.Format("RadSocialShareTumblr text {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.SocialShareTumblrText);
            }
        }

        protected override string FailureMessage
        {
            // The failure text names the operator but not the compared values.
            get { return string.Format("{0}: text by operator '{1}' verification failed!", @"RadSocialShareTumblr", CompareType); }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SocialShareTumblrTextQuickTask()
            };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the text through the SocialShareTumblr wrapper of the element this step
            // targets.
            string element = ControlElement.As<SocialShareTumblr>().Text;

            dataStore.Add(@"SocialShareTumblrText", element);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Values are those inside the run-time descriptor

            string actualValue = BindData<string>(@"SocialShareTumblrText");
            // Uses the key ExtractData wrote; renaming the key on only one side would break the
            // comparison.
            string expectedValue = dataStore.GetValue<string>(@"SocialShareTumblrText");

            return GenerateVerificationResult(expectedValue, actualValue);
        }

        public override void ToCode()
        {
            // Text is the button's property; the third argument names the step's property.
            ToCode(typeof(SocialShareTumblr), @"Text", @"SocialShareTumblrText");
        }

        #endregion

        /// <summary>
        /// Supplies no extra editor information.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }

        /// <summary>
        /// Parameter edits need no reaction here.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {

        }

        public void OnSentenceLoad(Sentence context)
        {
            // Prefills only when a live control is attached and the text parameter is still unset,
            // so a value the user has entered is never overwritten, and without a live descriptor
            // ControlElement is not read.
            if (context.HasLiveDescriptor && !context.Params["SocialShareTumblrText"].IsSet)
            {
                context.Params["CompareType"].Value = this.CompareType;
                // Takes the text from the live button at load time, not from the stored expected
                // value.
                context.Params["SocialShareTumblrText"].Value = this.ControlElement.As<SocialShareTumblr>().Text;
            }
        }
    }
}
