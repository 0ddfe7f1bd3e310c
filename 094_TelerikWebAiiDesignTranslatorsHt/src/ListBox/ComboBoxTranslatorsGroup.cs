using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Listbox Translators Group
    /// </summary>
    public class ComboBoxTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Built lazily and cached; the keys are extension type names and the values the control
        /// type names they map to.
        /// </summary>
        Dictionary<string, string> mappings;

        /// <summary>
        /// This property returns the icon used to identify the translated control types.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Resources.ListBox;
            }
        }

        /// <summary>
        /// This property sets the color that the translated control types show be draw in.
        /// </summary>
        public override Color IdentifyColor
        {
            get
            {
                // The getter always returns orange, so a value set through the setter is never
                // read back here.
                return Color.Orange;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        /// <summary>
        /// This property must return a type translation mapping dictionary that 
        /// maps extension Type Names to the actual IHtmlControl Type Names.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Both names must match the namespaces of the descriptor data contracts so
                    // that saved steps resolve to these controls.
                    mappings.Add("Telerik.Web.UI.Translators.RadListBox.RadListBoxHtmlControl", "Telerik.WebAii.Controls.Html.RadListBox");
                    mappings.Add("Telerik.Web.UI.Translators.RadListBox.RadListBoxItemHtmlControl", "Telerik.WebAii.Controls.Html.RadListBoxItem");
                }

                return mappings;
            }
        }

        /// <summary>
        /// This is where you should add your translators.
        /// </summary>
        public override void LoadLocators()
        {
            // The list box translator is added before the item translator; the item translator
            // names it as its parent locator.
            Translators.Add(new ListBoxTranslator());
            Translators.Add(new ListBoxItemTranslator());
        }
    }
}
