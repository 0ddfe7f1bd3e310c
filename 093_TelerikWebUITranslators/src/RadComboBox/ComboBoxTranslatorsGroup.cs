using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    public class ComboBoxTranslatorsGroup : RadTranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                // The icon comes from the project resources and identifies this group in the
                // designer.
                return Resources.ComboBox;
            }
        }

        public override Color IdentifyColor
        {
            get { return Color.Pink; }
            // The getter always returns pink, so any value assigned through the setter is not what
            // gets read back.
            set { base.IdentifyColor = value; }
        }

        /// <summary>
        /// Builds up the locators list that are supported for the major version of
        /// the translators.
        /// </summary>
        public override void LoadLocators()
        {
            // Both the combo translator and the item translator are registered, so the group
            // covers the box and its items.
            Translators.Add(new ComboBoxTranslator());
            Translators.Add(new ComboBoxItemTranslator());
        }
    }
}
