using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    /// <summary>
    /// Compares the captcha's client id with a stored string, using the chosen comparison (one of
    /// the verifications the captcha translator offers).
    /// </summary>
    [Serializable()]
    [DataContract(Name = "CaptchaIdVerificationDescriptor")]
    [Sentence("Captcha id", "Captcha id {CompareType} {CaptchaId}")]
    public class CaptchaIdVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string captchaId;

        public CaptchaIdVerificationDescriptor(Element captcha, string id)
            : base(captcha)
        {
            this.captchaId = id;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }

        public CaptchaIdVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }

        [Category("Behavior")]
        [Description("The RadCaptcha id to verify.")]
        [DataDriven]
        [SentenceParam("id?", IsExtractedValue = true)]
        [DataMember(Name = "CaptchaId")]
        public string CaptchaId
        {
            get { return captchaId; }
            set { captchaId = value; OnPropertyChanged("CaptchaId"); }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadCaptcha id";
                }

                return string.Format("RadCaptcha id {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.CaptchaId);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: id by operator '{1}' verification failed!", "RadCaptcha", this.CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("CaptchaId", this.ControlElement.As<RadCaptcha>().ClientId);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = BindData<string>("CaptchaId");
            string actual = dataStore.GetValue<string>("CaptchaId");
            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCaptcha), "ClientId", "CaptchaId");
        }
    }
}
