/*
 * Groups the menu, menu-item and context-menu translators under one control name and icon, so they
 * are offered together.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class MenuTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Appends the three translators in a fixed order: menu, then menu item, then context menu.
        /// </summary>
        public override void LoadLocators()
        {
            base.Translators.Add(new MenuTranslator());
            base.Translators.Add(new MenuItemTranslator());
            base.Translators.Add(new ContextMenuTranslator());
        }

        public override string ControlName
        {
            get
            {
                return "RadMenu";
            }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.Menu; }
        }
    }
}
