/*
 * Bundles the menu translators under one group with a menu icon. LoadLocators adds the item, menu
 * and sub-item translators to Translators in that order.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    public class KendoUIMenuTranslatorGroup : Common.KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                // The icon shown for this group comes from the project's embedded resources.
                return Properties.Resources.Menu;
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new KendoUIMenuItemTranslator());
            Translators.Add(new KendoUIMenuTranslator());
            Translators.Add(new KendoUIMenuSubItemTranslator());
        }
    }
}
