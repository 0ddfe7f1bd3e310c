/*
 * Verifies whether a RadCaptcha is visible, as an is / is not check, or extracts that state. The
 * constructor turns the expected bool into IsOrIsNot. ExtractData stores the control's Visible
 * flag under the key "Visible", and Verify converts IsOrIsNot back to a bool and compares the two.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    [Serializable()]
    [DataContract(Name = "CaptchaVisibleVerificationDescriptor")]
    public class CaptchaVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public CaptchaVisibleVerificationDescriptor(Element captcha, bool state)
            : base(captcha)
        {
            // true maps to Is and false to IsNot. Verify reverses this mapping.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }
        /// <summary>
        /// The parameterless constructor does not register the captcha control type.
        /// </summary>
        public CaptchaVisibleVerificationDescriptor()
        {
        }

        protected override string Description 
        {
            get 
            {
                // Extraction steps get a neutral label without "is" or "is not".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Captcha visible state";
                }

                // For example, IsOrIsNot set to Is produces "Captcha is visible."
                return string.Format("Captcha {0} visible.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage 
        {
            get 
            {
                return "RadCaptchacontrol visible verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new CaptchaVisibleQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var captcha = this.ControlElement.As<RadCaptcha>();
            // Reads Visible through the captcha wrapper and stores it under the key that Verify
            // expects.
            dataStore.Add("Visible", captcha.Visible);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool elementValue = dataStore.GetValue<bool>("Visible");
            // Is means the captcha is expected to be visible. That expected value is compared with
            // the extracted flag.
            bool state = IsOrIsNot == Common.SimpleBooleanLogic.Is;
            return GenerateVerificationResult(elementValue,state);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCaptcha), "Visible");
        }
    }
}
