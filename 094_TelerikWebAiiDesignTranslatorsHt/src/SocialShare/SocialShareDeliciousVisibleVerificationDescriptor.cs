/*
 * Checks, as a test step, whether the Delicious button of a RadSocialShare control is shown. The
 * constructor records the expected state in IsOrIsNot and maps ControlName to
 * SocialShareDelicious. ExtractData stores the control's IsVisible() result under "Visible".
 * Verify reads that value back and gives it, with the expected flag, to
 * GenerateVerificationResult. Description and ToCode render the same check as readable text and as
 * code.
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
    [DataContract(Name = "SocialShareDeliciousVisibleVerificationDescriptor")]
    public class SocialShareDeliciousVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public SocialShareDeliciousVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // A true state maps to Is and false to IsNot; Verify and Description both read only
            // this field.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // ExtractData later wraps ControlElement as SocialShareDelicious, the same type
            // registered here.
            TargetsCustomControlTypes.Add(ControlName, typeof(SocialShareDelicious));
        }
        /// <summary>
        /// This constructor sets nothing, so the expected state and type mapping are not applied by
        /// this class.
        /// </summary>
        public SocialShareDeliciousVisibleVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label. Other steps show the expected outcome; for
                // example, state true yields "SocialShare Delicious button is visible."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "SocialShareDelicious visible state";
                else
                {
                    return string.Format("SocialShare Delicious button {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }               
            }
        }


        protected override string FailureMessage
        {
            get { return "RadSocialSharecontrol visible verification failed!"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareDeliciousVisibleQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Visible" must stay identical here and in Verify.
            dataStore.Add("Visible", ControlElement.As<SocialShareDelicious>().IsVisible());
        }
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = dataStore.GetValue<bool>("Visible");
            bool actual = IsOrIsNot == SimpleBooleanLogic.Is;            

            // The value read from the page comes first and the expected flag second; the base
            // class compares them.
            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // The generated code calls IsVisible() on SocialShareDelicious, the same call used at
            // extraction.
            ToCode(typeof(SocialShareDelicious), "IsVisible()");
        }
    }

}
