namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers whether the captcha is visible as the expected state of a visible step.
    /// </summary>
    public class CaptchaVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool visible;

        protected override string DisplayMessage
        {
            get { return string.Format("Captcha is {0}visible.", visible ? string.Empty : "not "); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            visible = ControlElement.As<RadCaptcha>().Visible;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CaptchaVisibleVerificationDescriptor(ControlElement, visible);
        }
    }

    /// <summary>
    /// Offers whether the captcha's audio code is enabled as the expected state of an audio step.
    /// </summary>
    public class CaptchaAudioQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool enabled;

        protected override string DisplayMessage
        {
            get { return string.Format("Captcha audio code is {0}enabled.", enabled ? string.Empty : "not "); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            enabled = ControlElement.As<RadCaptcha>().AudioIsEnabled;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CaptchaAudioVerificationDescriptor(ControlElement, enabled);
        }
    }

    /// <summary>
    /// Offers the captcha's audio URL as the expected text of an audio URL step.
    /// </summary>
    public class CaptchaAudioUrlQuickTask : RadControlQuickTask
    {
        private string url;

        protected override string DisplayMessage
        {
            get { return string.Format("RadCaptcha url is '{0}'.", url); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            url = ControlElement.As<RadCaptcha>().AudioUrl;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CaptchaAudioUrlVerificationDescriptor(ControlElement, url);
        }
    }

    /// <summary>
    /// Offers the maximum length of the captcha's input as the expected value of a length step.
    /// </summary>
    public class CaptchaMaxLengthQuicktask : RadControlQuickTask
    {
        private int maxLength;

        protected override string DisplayMessage
        {
            get { return string.Format("RadCaptcha input maximum length is '{0}'.", maxLength); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            maxLength = ControlElement.As<RadCaptcha>().InputMaxLength;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new CaptchaMaxLengthDescriptor(ControlElement, maxLength);
        }
    }
}
