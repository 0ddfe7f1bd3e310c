/*
 * Verifies a RadCaptcha's input maximum length as a numeric comparison, or extracts it.
 * ExtractData stores InputMaxLength from the control under the key "InputMaxLength". Verify
 * compares it with the bound expected value, using the inherited compare type. The constructor
 * takes the expected length, and GetQuickTasks offers CaptchaMaxLengthQuicktask.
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
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;

using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    [Serializable()]
    [DataContract(Name = "CaptchaMaxLengthDescriptor")]
    public class CaptchaMaxLengthDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// The expected maximum length. It is set by the constructor or the InputMaxLength
        /// property.
        /// </summary>
        private int maxLength;

        public CaptchaMaxLengthDescriptor(Element captcha, int size)
            : base(captcha)
        {
            this.maxLength = size;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }

        /// <summary>
        /// The parameterless constructor does not register the captcha control type, unlike the
        /// constructor that takes an element.
        /// </summary>
        public CaptchaMaxLengthDescriptor()
        {
        }
        
        [Category("Behavior")]
        [Description("The Captcha input max length.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name="InputMaxLength")]
        public int InputMaxLength
        {
            get { return maxLength; }
            set { maxLength = value; OnPropertyChanged("InputMaxLength"); }
        }

        protected override string Description 
        {
            get 
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadCaptcha input maximum length.";
                }

                // Both the compare type and the length appear in quotes, for example "RadCaptcha
                // input maximum length 'X' '5'." for a length of 5.
                return string.Format("RadCaptcha input maximum length '{0}' '{1}'.", this.CompareType, this.InputMaxLength);
            }
        }

        protected override string FailureMessage 
        {
            get 
            {
                return string.Format("{0}: input maximum length by operator '{1}' verification failed!", "RadCaptcha", this.CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new CaptchaMaxLengthQuicktask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var captcha = this.ControlElement.As<RadCaptcha>();
            // Stores the length the control reports right now, under the same key that Verify
            // reads.
            dataStore.Add("InputMaxLength", captcha.InputMaxLength);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is bound from the InputMaxLength property. The actual value comes
            // from the data store.
            int controlValue = BindData<int>("InputMaxLength");
            int elementValue = dataStore.GetValue<int>("InputMaxLength");
            // Passes the actual value first and the expected value second, in the same order as
            // the other captcha descriptors.
            return GenerateVerificationResult(elementValue, controlValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCaptcha), "InputMaxLength");
        }
    }
}
