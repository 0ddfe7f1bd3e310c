/*
 * Groups the RadSpell translators and supplies the group's icon and type mappings. LoadLocators
 * adds the single SpellDialogTranslator, and TypeMappings links the recorded control type name to
 * the RadSpellDialog wrapper.
 */
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Spell
{    
    public class SpellTranslatorGroup : RadTranslatorGroup
    {        
        /// <summary>
        /// Built on first access to TypeMappings and then reused, so later calls return the same
        /// dictionary instance.
        /// </summary>
        private Dictionary<string, string> mappings = null;
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.Spell;
            }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // Creates the dictionary only once. Because the same instance is handed to every
                // caller, any change a caller makes to it is kept.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add(
                        "Telerik.Web.UI.Translators.RadSpell.RadSpellDialogHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadSpellDialog");                    
                }
                return mappings;
            }
        }

        public override void LoadLocators()
        {
            // Adds a new translator on every call, so repeated calls would add duplicates to
            // Translators.
            this.Translators.Add(new SpellDialogTranslator());
        }
    }
}
