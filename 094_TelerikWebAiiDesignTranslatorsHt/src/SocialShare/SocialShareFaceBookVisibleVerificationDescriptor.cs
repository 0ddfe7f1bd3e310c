/*
 * Checks, as a test step, whether the Facebook button of a RadSocialShare control is shown. The
 * constructor passes the name "RadSocialShareFacebook" to the base along with the element. It also
 * records the expected state in IsOrIsNot and maps ControlName to SocialShareFacebook. ExtractData
 * stores IsVisible() under its own key. Verify reads that key back and builds the
 * VerificationResult directly, without going through GenerateVerificationResult.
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
    [DataContract(Name = "SocialShareFaceBookVisibleVerificationDescriptor")]
    public class SocialShareFaceBookVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The state and type mapping from the other constructor are not applied here.
        /// </summary>
        public SocialShareFaceBookVisibleVerificationDescriptor()
        {
        }

        public SocialShareFaceBookVisibleVerificationDescriptor(Element socialShareFaceBook, bool state)
            : base("RadSocialShareFacebook", socialShareFaceBook)
        {
            // True becomes Is and false becomes IsNot; Verify turns this back into the expected
            // bool.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof(SocialShareFacebook));
        }

        protected override string Description
        {
            get
            {
                // An extraction step shows a fixed label; other steps show the expectation, e.g.
                // state true gives "SocialShare FaceBook button is visible."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                    return "SocialShareFaceBook visible state";
                else
                {
                    return string.Format("SocialShare FaceBook button {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }                
            }
        }


        protected override string FailureMessage
        {
            get { return "RadSocialSharecontrol visible verification failed!"; }
        }



        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "FacebookVisible" differs from the other button checks. Verify
            // must use the same key.
            dataStore.Add("FacebookVisible", ControlElement.As<SocialShareFacebook>().IsVisible());
        }
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is gives true and IsNot gives false, so the expected bool is the constructor's
            // original state.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("FacebookVisible");

            // The step passes only when both bools are equal. For example, if IsNot is expected
            // and the button is shown, true differs from false and the step fails. FailureMessage
            // is passed whether or not they match.
            return new VerificationResult(actual == expected, FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                { 
                    new SocialShareFaceBookVisibleQuickTask(), 
                };
        }

        public override void ToCode()
        {
            // The generated code calls IsVisible(), the member ExtractData reads.
            ToCode(typeof (SocialShareFacebook), "IsVisible()");
        }

    }

}
