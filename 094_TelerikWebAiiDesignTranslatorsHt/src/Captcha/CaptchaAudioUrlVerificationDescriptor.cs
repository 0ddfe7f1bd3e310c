/*
 * Verifies a RadCaptcha's audio URL as a string comparison, or extracts that URL. ExtractData
 * stores the control's AudioUrl under the key "CaptchaAudioUrl". Verify compares that stored value
 * with the bound CaptchaAudioUrl property, using the inherited compare type. The
 * IExtendedParamEditorInfo members offer the live URL as the editor's choice. When a sentence
 * loads with a live descriptor and no URL set, they seed the URL and compare type from the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Translation;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    [Serializable()]
    [DataContract(Name = "CaptchaAudioUrlVerificationDescriptor")]
    [Sentence("Captcha audio URL", "Captcha audio URL {CompareType} {CaptchaAudioUrl}")]
    public class CaptchaAudioUrlVerificationDescriptor : StringComparerVerificationDescriptor,IExtendedParamEditorInfo 
    {
        /// <summary>
        /// The expected URL. It is set by the constructor or by the CaptchaAudioUrl property.
        /// </summary>
        private string captchaUrl;

        public CaptchaAudioUrlVerificationDescriptor(Element captcha,  string url)
            : base(captcha)
        {
            this.captchaUrl = url;
            // Registers the control name with the RadCaptcha type so that the descriptor resolves
            // the element as a captcha.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }

        /// <summary>
        /// Unlike the other captcha descriptors shown, the parameterless constructor also registers
        /// the captcha control type.
        /// </summary>
        public CaptchaAudioUrlVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }

        [Category("Behavior")]
        [Description("The RadCaptcha audio url to verify.")]
        [DataDriven]
        [SentenceParam("url?", IsExtractedValue = true)]
        [DataMember(Name = "CaptchaAudioUrl")]
        public string CaptchaAudioUrl
        {
            get { return captchaUrl; }
            // Raises a change notification under the same name as the data member and the data
            // store key.
            set { captchaUrl = value; OnPropertyChanged("CaptchaAudioUrl"); }
        }

        protected override string Description 
        {
            get 
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadCaptcha url";
                }

                // The compare type is wrapped in single quotes before formatting. The message then
                // reads like "RadCaptcha url 'X' 'u'.", where X is the compare type and u is the
                // URL.
                return string.Format("RadCaptcha url {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.CaptchaAudioUrl);
            }
        }

        protected override string FailureMessage 
        {
            get 
            {
                return string.Format("{0}: url by operator '{1}' verification failed!", "RadCaptcha", this.CompareType);} 
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new CaptchaAudioUrlQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The same key serves as the stored value, the bound property and the DataMember name.
            // These three need to stay identical.
            string audioUrl = this.ControlElement.As<RadCaptcha>().AudioUrl;
            dataStore.Add("CaptchaAudioUrl", audioUrl);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData reads the expected value for the CaptchaAudioUrl property, which is marked
            // DataDriven. The actual value comes from the store filled by ExtractData.
            string controlValue = BindData<string>("CaptchaAudioUrl");
            string elementValue = dataStore.GetValue<string>("CaptchaAudioUrl");
            return GenerateVerificationResult(elementValue, controlValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCaptcha), "AudioUrl", "CaptchaAudioUrl");
        }

        #region IExtendedParamEditorInfo implementation

        /// <summary>
        /// Offers exactly one candidate value, the URL the captcha reports right now, under the key
        /// "Value".
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            var captcha = this.ControlElement.As<RadCaptcha>();
            var list = new List<string>();
            list.Add(captcha.AudioUrl);

            valueStore.Add("Value", list);
        }

        /// <summary>
        /// Parameter changes need no reaction here.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                // Seeds values only when the user has not set a URL yet, so a saved or edited
                // value is never overwritten.
                if (!context.Params["CaptchaAudioUrl"].IsSet)
                {
                    context.Params["CompareType"].Value = this.CompareType;
                    context.Params["CaptchaAudioUrl"].Value = this.ControlElement.As<RadCaptcha>().AudioUrl;
                }
            }
        }

        #endregion
    }
}
