/*
 * Verification step for the text of the SocialShareTweeter button, compared using the inherited
 * CompareType. ExtractData stores the live Text under "SocialShareTweeterText", Verify compares
 * that stored value with the value bound to the same key, and ToCode emits the coded form. As an
 * IExtendedParamEditorInfo it also prefills the sentence editor: OnSentenceLoad copies the compare
 * type and the live text into the {CompareType} and {SocialShareTweeterText} parameters of the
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
    [DataContractAttribute(Name = "SocialShareTweeterTextVerificationDescriptor")]
    [Sentence("SocialShareTweeter text", "SocialShareTweeter text {CompareType} {SocialShareTweeterText}")]
    public class SocialShareTweeterTextVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected button text. Assigning it through the property raises a change notification;
        /// the constructor assignment does not.
        /// </summary>
        private string socialShareTweeterText;

        public SocialShareTweeterTextVerificationDescriptor(Element tweeter, string value)
            : base(tweeter)
        {
            this.socialShareTweeterText = value;
            // Only this constructor registers SocialShareTweeter in TargetsCustomControlTypes; the
            // parameterless one below leaves that collection as the base class sets it.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(SocialShareTweeter));
        }

        // Must have parameterless constructor 
        public SocialShareTweeterTextVerificationDescriptor()
        {
        }

        [DataMember(Name = "SocialShareTweeterText")]
        [DataDriven()]
        [Category("Behavior")]
        [Description("The SocialShare Tweeter button text to verify.")]
        [SentenceParam("SocialShareTweeterText?", IsExtractedValue = true)]
        public string SocialShareTweeterText
        {
            get { return socialShareTweeterText; }
            set
            {
                this.socialShareTweeterText = value;
                OnPropertyChanged("SocialShareTweeterText");
            }
        }

        #region IVerificationDescriptor Members

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Otherwise, with an expected value of "Tweet"
                // the text reads RadSocialShareTweeter text '<compare type>' 'Tweet'.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShareTweeter text";
                }

                return string.Format("RadSocialShareTweeter text {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.SocialShareTweeterText);
            }
        }

        protected override string FailureMessage
        {
            // The failure text names the operator but not the compared values.
            get { return string.Format("{0}: text by operator '{1}' verification failed!", @"RadSocialShareTweeter", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SocialShareTweeterTextQuickTask()
            };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the text through the SocialShareTweeter wrapper of the element this step
            // targets.
            string element = ControlElement.As<SocialShareTweeter>().Text;

            dataStore.Add(@"SocialShareTweeterText", element);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Values are those inside the run-time descriptor

            string actualValue = BindData<string>(@"SocialShareTweeterText");
            // Uses the key ExtractData wrote; renaming the key on only one side would break the
            // comparison.
            string expectedValue = dataStore.GetValue<string>(@"SocialShareTweeterText");

            return GenerateVerificationResult(expectedValue, actualValue);
        }

        public override void ToCode()
        {
            // Text is the button's property; the third argument names the step's property.
            ToCode(typeof(SocialShareTweeter), @"Text", @"SocialShareTweeterText");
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
            if (context.HasLiveDescriptor && !context.Params["SocialShareTweeterText"].IsSet)
            {
                context.Params["CompareType"].Value = this.CompareType;
                // Takes the text from the live button at load time, not from the stored expected
                // value.
                context.Params["SocialShareTweeterText"].Value = this.ControlElement.As<SocialShareTweeter>().Text;
            }
        }
    }
}
