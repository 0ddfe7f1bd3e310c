/*
 * Groups the captcha translators under the Captcha icon from the resources. Its only locator is
 * RadCaptchaTranslator.
 */
using System.Drawing;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;

using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;
namespace Telerik.WebAii.Design.Translators.Html.Captcha
{
    public class CaptchaTranslatorsGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        { 
             get 
             { 
                 return Resources.Captcha; 
             }
        }

        /// <summary>
        /// Adds one translator each time this runs.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new RadCaptchaTranslator());
        }
    }
}
