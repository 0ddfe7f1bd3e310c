/*
 * Checks, as a test step, whether the RadSocialShare control itself is shown. The constructor
 * turns the bool into IsOrIsNot and maps ControlName to RadSocialShare. ExtractData reads the
 * control's Visible property, not an IsVisible() call, and stores it under "Visible". Verify reads
 * that value back and gives it, with the expected flag, to GenerateVerificationResult. ToCode
 * names the same property.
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
    [DataContract(Name = "SocialShareVisibleVerificationDescriptor")]

    public class SocialShareVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public SocialShareVisibleVerificationDescriptor(Element socialShare, bool state)
            : base(socialShare)
        {
            // True becomes Is and false becomes IsNot; Description and Verify both read this
            // field.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof (RadSocialShare));
        }
        /// <summary>
        /// The setup from the other constructor is skipped here.
        /// </summary>
        public SocialShareVisibleVerificationDescriptor()
        {
        }
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Other steps state the expectation, e.g.
                // state false gives "SocialShare is not visible."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "SocialShare visible state";
                else
                {
                    return string.Format("SocialShare {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }               
            }
        }


        protected override string FailureMessage
        {
            get { return "RadSocialSharecontrol visible verification failed!"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareVisibleQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            
            // Verify reads the same "Visible" key, so both places must change together.
            dataStore.Add("Visible", ControlElement.As<RadSocialShare>().Visible);
        }
        

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = dataStore.GetValue<bool>("Visible");
            bool actual = IsOrIsNot == SimpleBooleanLogic.Is;          

            // The stored value is passed first and the expected flag second; the base class
            // compares them.
            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // "Visible" has no parentheses because it names a property, which is what ExtractData
            // reads.
            ToCode(typeof(RadSocialShare), "Visible");
        }
    }

}
