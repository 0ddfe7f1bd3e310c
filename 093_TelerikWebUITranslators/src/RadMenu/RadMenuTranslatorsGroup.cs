/*
 * Groups the menu translators under one colour and icon, and registers the item translator and the
 * menu translator, in that order, when locators are loaded.
 */
using System.Drawing;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// RadMenu translator group
    /// </summary>
    public class RadMenuTranslatorsGroup : RadTranslatorGroup
    {
        public override Color IdentifyColor
        {
            get { return Color.RosyBrown; }
        }

        public override Image IdentifyIcon
        {
            get { return Resources.Menu; }
        }

        public override void LoadLocators()
        {
            Translators.Add(new RadMenuItemTranslator());
            Translators.Add(new RadMenuTranslator());
        }
    }
}
