/*
 * Verification step that compares the RadSocialShare control's TitleToShare with an expected
 * string, using the inherited CompareType. ExtractData reads the live value into the store under
 * "SocialShareTitleToShare". Verify compares that stored value with the value bound to the same
 * key, and ToCode emits the equivalent coded check. The property, the DataMember name and the
 * store key must share that spelling for the three steps to line up. Both constructors register
 * the step as targeting RadSocialShare.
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
    [DataContractAttribute(Name = "SocialShareTitleToShareVerificationDescriptor")]
    public class SocialShareTitleToShareVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected title. Assigning it through the property raises a change notification; the
        /// constructor assignment does not.
        /// </summary>
        private string socialShareTitleToShare;

        public SocialShareTitleToShareVerificationDescriptor(Element element, string value)
            : base(element)
        {
            this.socialShareTitleToShare = value;
            // Registers RadSocialShare under ControlName so the step is tied to that control type.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));
        }

        // Must have parameterless constructor 
        public SocialShareTitleToShareVerificationDescriptor()
        {
            // Registers the same target type, so the step carries it however it is created.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));
        }

        [DataMember(Name = "SocialShareTitleToShare")]
        [DataDriven()]
        [Category("Behavior")]
        [Description("The SocialShare Title to Share to verify.")]
        [SentenceParam("", IsExtractedValue = true)]
        public string SocialShareTitleToShare
        {
            get { return socialShareTitleToShare; }
            set
            {
                this.socialShareTitleToShare = value;
                OnPropertyChanged("SocialShareTitleToShare");
            }
        }

        #region IVerificationDescriptor Members

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Other step types include the comparison and
                // the expected value: with "Welcome" the text reads RadSocialShare Title to share
                // '<compare type>' 'Welcome'.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadSocialShare Title to share";
                }

                // The char + string + char concatenation wraps the CompareType name in single
                // quotes.
                return string.Format("RadSocialShare Title to share {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.SocialShareTitleToShare);
            }
        }

        protected override string FailureMessage
        {
            // The failure text names the operator but not the compared values.
            get { return string.Format("{0}: TitleToShare by operator '{1}' verification failed!", @"RadSocialShare", CompareType); }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new SocialShareTitleToShareQuickTask()
            };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the title through the RadSocialShare wrapper of the element this step targets.
            string element = ControlElement.As<RadSocialShare>().TitleToShare;

            dataStore.Add(@"SocialShareTitleToShare", element);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            //Values are those inside the run-time descriptor

            string actualValue = BindData<string>(@"SocialShareTitleToShare");
            // Uses the key ExtractData wrote; renaming the key on only one side would break the
            // comparison.
            string expectedValue = dataStore.GetValue<string>(@"SocialShareTitleToShare");

            return GenerateVerificationResult(expectedValue, actualValue);
        }

        public override void ToCode()
        {
            // TitleToShare is the control's property; SocialShareTitleToShare is this step's
            // property.
            ToCode(typeof(RadSocialShare), @"TitleToShare", @"SocialShareTitleToShare");
        }

        #endregion
    }
}
