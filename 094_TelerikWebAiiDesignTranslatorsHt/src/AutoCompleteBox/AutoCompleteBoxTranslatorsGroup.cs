/*
 * Groups the AutoCompleteBox translators under one icon and color, maps one type name to the
 * WebAii RadAutoCompleteBox type, and has LoadLocators register a translator for the box and one
 * for its drop-down popup.
 */
namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    using ArtOfTest.Common.Design.Extensibility;
    using System.Collections.Generic;
    using System.Drawing;

    using Telerik.WebAii.Design.Translators.Html.Common;
    using Telerik.WebAii.Design.Translators.Html.Properties;

    public class AutoCompleteBoxTranslatorsGroup : RadTranslatorGroup
    {
        private Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get { return Resources.autocompletebox; }
        }

        public override Color IdentifyColor
        {
            get
            {
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // Built on first read and then kept, so later reads return the same dictionary.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadAutoCompleteBox.RadAutoCompleteBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadAutoCompleteBox");
                }

                return mappings;
            }
        }

        public override void LoadLocators()
        {
            // The box translator records typing and token removal, while the drop-down translator
            // records clicks on popup items.
            Translators.Add(new AutoCompleteBoxTranslator());
            Translators.Add(new AutoCompleteDropDownTranslator());
        }
    }
}
