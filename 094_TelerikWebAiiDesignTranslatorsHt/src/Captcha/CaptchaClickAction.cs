/*
 * Records and replays a click on a RadCaptcha as a test step. RadCaptchaTranslator creates it for
 * captured click commands. Execute clicks the control through the RadCaptcha wrapper, and ToCode
 * emits a matching Click call.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;

namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    [Serializable()]
    [DataContract(Name = "CaptchaClickAction")]
    internal class CaptchaClickAction : RadControlAction
    {
        public CaptchaClickAction(Element captcha)
            : base(captcha)
        {
            // Registers the control name with the RadCaptcha type so that ControlElement resolves
            // as a captcha when the step runs.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCaptcha));
        }
        /// <summary>
        /// The parameterless constructor leaves the control type unregistered.
        /// </summary>
        public CaptchaClickAction()
        {
        }

        protected override string Description
        {
            get
            {
                return "RadCaptcha click";
            }
        }

        /// <summary>
        /// The browser argument is not used. The click goes through the captcha wrapper of the
        /// bound element.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadCaptcha r = this.ControlElement.As<RadCaptcha>();
            r.Click();
        }

        public override void ToCode()
        {
            // The base code generation runs first, and then the Click invocation on the captcha is
            // added.
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(RadCaptcha), true, "Click");
        }       
    }
}
