using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Translator Group for RadUpload
    /// </summary>
    public class UploadTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Built on the first read of TypeMappings and reused afterwards.
        /// </summary>
        private Dictionary<string, string> mappings; 

        public override Image IdentifyIcon
        {
            get { return Resources.Upload; }
        }

        public override Color IdentifyColor
        {
            get
            {
                // Always green; a value that is set is handed to the base class but never returned
                // by this getter.
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        /// <summary>
        /// This links Control declarations to component object types.
        /// </summary>
        /// <remarks>
        /// This is needed when loading the recording as we need to 'convert' 
        /// the recorded class name to a type object.
        /// </remarks>
        public override Dictionary<string, string> TypeMappings
        {
            get 
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // The key is the class name stored in recordings and the value is the full
                    // name of the control type; changing either string stops recordings that use
                    // it from being converted.
                    mappings.Add("Telerik.Web.UI.Translators.RadUpload.RadUploadHtmlControl", "Telerik.WebAii.Controls.Html.RadUpload");
                }

                return mappings;
            }
        }

        /// <summary>
        /// Loads all locators supported by this translator.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new UploadTranslator()); 
        }
    }
}
