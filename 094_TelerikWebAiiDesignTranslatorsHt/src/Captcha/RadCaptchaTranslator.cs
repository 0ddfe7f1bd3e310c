/*
 * Locates RadCaptcha controls in HTML pages and connects them to recording and verification.
 * Locators finds div elements whose class contains "RadCaptcha". TranslateCommand turns captured
 * clicks on such an element into a CaptchaClickAction. GetVerifications and ControlActionTypes
 * list the descriptor and action types available for a captcha.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    public class RadCaptchaTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        /// <summary>
        /// Built on the first Locators read and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Both conditions apply together: the tag must be a div, and the class must
                    // contain "RadCaptcha".
                    HtmlFindExpression fe = new HtmlFindExpression(new string[] { "class=~RadCaptcha", "tagname=div" });
                    this.findExpressions = new HtmlFindExpression[] { fe };
                }
                return this.findExpressions;
            }
        }
        
        public override Type ControlType
        {
            get
            {
                return typeof(RadCaptcha);
            }
        }
        
        public override bool TranslateCommand(Element translatorLocatorElement, 
            HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Only click commands are translated. Any other command type leaves the descriptor
            // null and returns false.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                CaptchaClickAction action = new CaptchaClickAction(translatorLocatorElement); 

                recordedDescriptor = action;

                return true;
            }

            return false;
        }
        
        public Type[] GetVerifications()
        {
            // Lists the five verification types available for a captcha. A new array is built on
            // each call.
            return new Type[] { typeof(CaptchaIdVerificationDescriptor), typeof(CaptchaVisibleVerificationDescriptor),
                                typeof(CaptchaAudioVerificationDescriptor), typeof(CaptchaMaxLengthDescriptor),
                                typeof(CaptchaAudioUrlVerificationDescriptor)};
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // The click action is the only action type registered for captchas, and it matches
                // what TranslateCommand records.
                return new Type[] { typeof(CaptchaClickAction) };

            }
        }
    }
}
