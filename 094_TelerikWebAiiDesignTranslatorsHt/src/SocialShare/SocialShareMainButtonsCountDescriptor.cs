/*
 * Verifies the number of main buttons on a RadSocialShare control against an expected number,
 * using a comparison operator. The expected count is held in mainButtonsCount, which is set by the
 * constructor or through the SocialShareMainButtonsCount property. That property raises a change
 * notification and is the serialized member. ExtractData stores the control's MainButtonsCount in
 * the data store. Verify fetches the expected value through BindData with the same name, then
 * compares the two.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
  [Serializable]
  [DataContract(Name = "SocialShareMainButtonsCountDescriptor")]
    public class SocialShareMainButtonsCountDescriptor : NumberComparerVerificationDescriptor
    {
    
        /// <summary>
        /// Backing field for SocialShareMainButtonsCount; after the parameterless constructor it
        /// stays 0 until the property is set.
        /// </summary>
        private int mainButtonsCount;

        public SocialShareMainButtonsCountDescriptor(Element socialShare, int count)
            : base(socialShare)
        {
            mainButtonsCount = count;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));
        }

        public SocialShareMainButtonsCountDescriptor()
        {
        }


        /// <summary>
        /// The same string "SocialShareMainButtonsCount" serves as the DataMember name, the
        /// data-store key shared by ExtractData and Verify, and the name passed to BindData and
        /// ToCode. Changing one without the others breaks that link.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The SocialShare Main Buttons Count.")]
        [Category("Behavior")]
        [DataMember(Name = "SocialShareMainButtonsCount")]
        public int SocialShareMainButtonsCount
        {
            get { return mainButtonsCount; }
            set
            {
                mainButtonsCount = value;
                // The notification is raised after the field is updated, so listeners read the new
                // count.
                OnPropertyChanged("SocialShareMainButtonsCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "RadSocialShare Main Buttons count.";
                else
                {
                    // Shows the operator from CompareType and the expected count; for example, a
                    // count of 3 ends in "'3'."
                    return string.Format("RadSocialShare Main Buttons count '{0}' '{1}'.", CompareType, SocialShareMainButtonsCount);
                }                
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: socialshare Main Buttons count by operator '{1}' verification failed!", "RadSocialShare", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareMainButtonsCountQuicktask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("SocialShareMainButtonsCount", ControlElement.As<RadSocialShare>().MainButtonsCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Reads the expected count through BindData rather than from the field directly.
            int expected = BindData<int>("SocialShareMainButtonsCount");
            int actual = dataStore.GetValue<int>("SocialShareMainButtonsCount");
            // The live count is passed first and the expected count second; the outcome depends on
            // how the base class applies CompareType to that order.
            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Names the control member to read and the descriptor property that holds the expected
            // count.
            ToCode(typeof(RadSocialShare), "MainButtonsCount", "SocialShareMainButtonsCount"); 
        }
    }

}
