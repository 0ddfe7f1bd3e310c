/*
 * Translator group for RadUpload. The base supplies its name and imports from the namespace, while
 * this class adds an icon, a green colour and a single UploadTranslator.
 */
using System.Drawing;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadUpload
{
    public class UploadTranslatorsGroup : RadTranslatorGroup
    {
        #region Properties

        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Upload;
            }
        }

        public override Color IdentifyColor
        {
            get
            {
                // Green replaces the base group's fixed colour.
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new UploadTranslator());
        }

        #endregion
    }
}
