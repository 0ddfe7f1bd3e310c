/*
 * Verification step that compares the RadSocialShare control's UrlToShare with an expected string,
 * using the inherited CompareType. ExtractData reads the live value into the store under
 * "SocialShareUrlToShare". Verify compares that stored value with the value bound to the same key,
 * and ToCode emits the equivalent coded check. The property, the DataMember name and the store key
 * share that spelling so the three steps line up. Both constructors register RadSocialShare as the
 * target type.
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
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    [Serializable]
    [DataContractAttribute(Name = "SocialShareUrlToShareVerificationDescriptor")]
    public class SocialShareUrlToShareVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected URL. Assigning it through the property raises a change notification; the
        /// constructor assignment does not.
        /// </summary>
        private string socialShareUrlToShare;

        public SocialShareUrlToShareVerificationDescriptor(Element element, string value)
            : base(element)
        {
            this.socialShareUrlToShare = value;
            // Registers RadSocialShare under ControlName so the step is tied to that control type.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));
        }

        // Must have parameterless constructor 
        public SocialShareUrlToShareVerificationDescriptor()
        {
            // Registers the same target type, so the step carries it however it is created.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));
        }

        [DataMember(Name = "SocialShareUrlToShare")]
        [DataDriven()]
        [Category("Behavior")]
        [Description("The SocialShare Url to Share to verify.")]
        [SentenceParam("", IsExtractedValue = true)]
        public string SocialShareUrlToShare
        {
            get { return socialShareUrlToShare; }
            set
            {
                this.socialShareUrlToShare = value;
                OnPropertyChanged("SocialShareUrlToShare");
            }
        }

        #region IVerificationDescriptor Members

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Otherwise, with an expected value of "/page"
                // the text reads RadSocialShare Url to share '<compare type>' '/page'.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShare Url to share";
                }

                return string.Format("RadSocialShare Url to share {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.SocialShareUrlToShare);
            }
        }

        protected override string FailureMessage
        {
            // The failure text names the operator but not the compared values.
            get { return string.Format("{0}: UrlToShare by operator '{1}' verification failed!", @"RadSocialShare", CompareType); }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SocialShareUrlToShareQuickTask()
            };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the URL through the RadSocialShare wrapper of the element this step targets.
            string element = ControlElement.As<RadSocialShare>().UrlToShare;

            dataStore.Add(@"SocialShareUrlToShare", element);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Values are those inside the run-time descriptor

            string actualValue = BindData<string>(@"SocialShareUrlToShare");
            // Uses the key ExtractData wrote; renaming the key on only one side would break the
            // comparison.
            string expectedValue = dataStore.GetValue<string>(@"SocialShareUrlToShare");

            return GenerateVerificationResult(expectedValue, actualValue);
        }

        public override void ToCode()
        {
            // UrlToShare is the control's property; SocialShareUrlToShare is this step's property.
            ToCode(typeof(RadSocialShare), @"UrlToShare", @"SocialShareUrlToShare");
        }

        #endregion
    }
}
