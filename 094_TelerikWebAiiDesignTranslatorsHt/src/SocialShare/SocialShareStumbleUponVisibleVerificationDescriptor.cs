/*
 * Checks, as a test step, whether the StumbleUpon button of a RadSocialShare control is shown. The
 * constructor turns the bool into IsOrIsNot and maps ControlName to SocialShareStumbleUpon.
 * ExtractData stores the live IsVisible() value under "Visible". Verify reads it back and hands
 * it, with the expected flag, to GenerateVerificationResult. Description and ToCode state the same
 * check as text and as generated code.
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
    [DataContract(Name = "SocialShareStumbleUponVisibleVerificationDescriptor")]
    public class SocialShareStumbleUponVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public SocialShareStumbleUponVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base(socialShareFaceBook)
        {
            // A true state maps to Is and false to IsNot; Description and Verify read only this
            // field for the expectation.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof (SocialShareStumbleUpon));
        }
        /// <summary>
        /// The expected state and type mapping from the other constructor are not applied by this
        /// one.
        /// </summary>
        public SocialShareStumbleUponVisibleVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // For an extraction step the label is fixed. Otherwise it names the expectation,
                // e.g. state false gives "SocialShare StumbleUpon button is not visible."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "SocialShareStumbleUpon visible state";
                else
                {
                    return string.Format("SocialShare StumbleUpon button {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }               
            }
        }


        protected override string FailureMessage
        {
            get { return "RadSocialSharecontrol visible verification failed!"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SocialShareStumbleUponVisibleQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Visible" must match the one read in Verify.
            dataStore.Add("Visible", ControlElement.As<SocialShareStumbleUpon>().IsVisible());
        }
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = dataStore.GetValue<bool>("Visible");
            bool actual = IsOrIsNot == SimpleBooleanLogic.Is;            

            // The stored page value is passed first and the expected flag second; the base class
            // compares the pair.
            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // The generated code calls IsVisible() on SocialShareStumbleUpon, the same call
            // ExtractData makes.
            ToCode(typeof(SocialShareStumbleUpon), "IsVisible()");
        }
    }

}
