/*
 * Groups the async upload translator under one entry with its own icon and colour. LoadLocators
 * adds the single AsyncUploadTranslator. Name, imports, order and version come from
 * RadTranslatorGroup.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class UploadTranslatorsGroup : RadTranslatorGroup
    {
        #region Properties
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.AsyncUpload;
            }
        }

        public override Color IdentifyColor
        {
            get
            {
                // The getter always returns green, so a value passed to the setter is kept by the
                // base class but not returned here.
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        Dictionary<string, string> mappings;
        public override Dictionary<string, string> TypeMappings
        {
            // Created empty on first read and then returned as the same instance, so entries added
            // by callers persist.
            get
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                }
                return mappings;
            }
        } 
        #endregion

        #region Methods
        public override void LoadLocators()
        {
            Translators.Add(new AsyncUploadTranslator());
        }
        #endregion
    }
}
