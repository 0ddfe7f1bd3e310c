/*
 * Sets up the rotator translator group: an icon taken from the project resources, one
 * RotatorTranslator as its locator, and a type mapping from a string type name to RadRotator's
 * full type name.
 */
using System.Collections.Generic;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public class RotatorTranslatorGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get { return Resources.Rotator; }
        }

        public override void LoadLocators()
        {
            // Each call adds another RotatorTranslator instance to Translators.
            this.Translators.Add(new RotatorTranslator());
        }

        Dictionary<string, string> mappings;
        public override Dictionary<string, string> TypeMappings
        {
            get 
            {
                // The dictionary is built once and the same instance is returned on every read, so
                // entries added by callers persist.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadRotator.RadRotatorHtmlControl", typeof(RadRotator).FullName);
                }
                return mappings;
            }
        }
    }
}
