/*
 * Bundles the RadInput and input-manager translators under one icon. TypeMappings maps recorded
 * control type names to the matching control type names in Telerik.WebAii.Controls.Html. The
 * dictionary is built on first access and then cached. LoadLocators registers both translators
 * with the group.
 */
using System.Collections.Generic;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    public class InputTranslatorGroup : RadTranslatorGroup
    {
        private Dictionary<string, string> mappings;

        /// <inheritdoc/>
        public override Image IdentifyIcon
        {
            get { return Resources.Input; }
        }

        /// <inheritdoc/>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // The six entries are added once on first access. Since Dictionary.Add throws on a
                // duplicate key, each key added here must be unique.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadInputHtmlControl", "Telerik.WebAii.Controls.Html.RadInput");
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadTextBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadTextBox");
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadDateInputHtmlControl", "Telerik.WebAii.Controls.Html.RadDateInput");
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadNumericTextBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadNumericTextBox");
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadMaskedTextBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadMaskedTextBox");
                    mappings.Add("Telerik.Web.UI.Translators.RadInput.RadInputManagerTextBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadInputManagerTextBox");
                }

                return mappings; 
            }
        }

        /// <inheritdoc/>
        public override void LoadLocators()
        {
            // Each call adds a fresh instance, so calling this more than once registers the
            // translators again.
            Translators.Add(new InputTranslator());
            Translators.Add(new InputManagerTranslator());
        }
    }
}
