/*
 * Groups RadImageEditor support for the designer. It supplies the ImageEditor icon from the
 * project resources. When LoadLocators runs, it registers one RadImageEditorTranslator, which
 * holds the locators, the recorded actions and the verifications.
 */
using System.Drawing;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators;
using Telerik.WebAii.Design.Translators.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    public class ImageEditorTranslatorsGroup : RadTranslatorGroup
    {
        #region Overrided methods

        public override Image IdentifyIcon
        {
            get
            { 
                return Resources.ImageEditor; 
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new RadImageEditorTranslator());
        }

        #endregion
    }
}
