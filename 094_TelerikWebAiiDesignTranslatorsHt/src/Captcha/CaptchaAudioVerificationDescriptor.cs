/*
 * Verifies whether a RadCaptcha has audio enabled, as an is / is not check, or extracts that
 * state. The constructor turns the expected bool into the IsOrIsNot setting. ExtractData stores
 * AudioIsEnabled under the key "Audio", and Verify turns IsOrIsNot back into a bool and compares
 * it with the stored value.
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
    [DataContract(Name = "CaptchaAudioVerificationDescriptor")]
    public class CaptchaAudioVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public CaptchaAudioVerificationDescriptor(Element captcha, bool state)
            : base(captcha)
        {
            // true maps to Is and false to IsNot. Verify later reverses this mapping.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // Registers the control name with the RadCaptcha type so that ControlElement is
            // resolved as a captcha.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }
        /// <summary>
        /// The parameterless constructor does not register the control type. Only the constructor
        /// that takes an element does.
        /// </summary>
        public CaptchaAudioVerificationDescriptor()
        {
        }

        protected override string Description 
        {
            get 
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Captcha audio state";
                }

                // For example, IsOrIsNot set to IsNot produces "Captcha audio code is not
                // enabled."
                return string.Format("Captcha audio code {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage 
        {
            get 
            {
                return "RadCaptchacontrol audio verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new CaptchaAudioQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var captcha = this.ControlElement.As<RadCaptcha>();
            // The key "Audio" must match the one Verify reads.
            dataStore.Add("Audio", captcha.AudioIsEnabled);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool elementValue = dataStore.GetValue<bool>("Audio");
            // Recovers the expected bool from IsOrIsNot, so Is means audio is expected to be
            // enabled.
            bool state = IsOrIsNot == Common.SimpleBooleanLogic.Is;
            return GenerateVerificationResult(elementValue,state);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCaptcha), "AudioIsEnabled");
        }
    }
}
