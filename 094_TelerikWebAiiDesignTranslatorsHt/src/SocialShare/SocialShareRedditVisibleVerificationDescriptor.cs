/*
 * Checks, as a test step, whether the Reddit button of a RadSocialShare control is shown. The
 * constructor records the expected state in IsOrIsNot and maps ControlName to SocialShareReddit.
 * ExtractData saves IsVisible() under "Visible". Verify reads that value back and passes it, with
 * the expected flag, to GenerateVerificationResult. Description and ToCode render the same check
 * as readable text and as generated code.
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
    [DataContract(Name = "SocialShareRedditVisibleVerificationDescriptor")]
    public class SocialShareRedditVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public SocialShareRedditVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // True becomes Is and false becomes IsNot; this one field is all that Description and
            // Verify use for the expectation.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof (SocialShareReddit));
        }
        /// <summary>
        /// None of the other constructor's setup runs here.
        /// </summary>
        public SocialShareRedditVisibleVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Other steps state the expectation, e.g.
                // state true gives "SocialShare Reddit button is visible."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "SocialShareReddit visible state";
                else
                {
                    return string.Format("SocialShare Reddit button {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }               
            }
        }


        protected override string FailureMessage
        {
            get { return "RadSocialSharecontrol visible verification failed!"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareRedditVisibleQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Visible" is shared with Verify, so both must change
            // together.
            dataStore.Add("Visible", ControlElement.As<SocialShareReddit>().IsVisible());
        }
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = dataStore.GetValue<bool>("Visible");
            bool actual = IsOrIsNot == SimpleBooleanLogic.Is;            

            // The page value is the first argument and the expected flag the second; the base
            // class decides the result.
            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // "IsVisible()" matches the call ExtractData makes on SocialShareReddit.
            ToCode(typeof(SocialShareReddit), "IsVisible()");
        }
    }

}
