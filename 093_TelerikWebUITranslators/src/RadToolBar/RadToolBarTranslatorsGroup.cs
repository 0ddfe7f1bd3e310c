using System.Windows.Forms;


using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// Filter the IControlLocators that belong to telerik toolbar and its items to be in one group.
    /// </summary>
    public class RadToolBarTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// The color of telerik control TranslatorGroup background
        /// </summary>
        public override Color IdentifyColor
        {
            get { return Color.Green; }
        }

        /// <summary>
        /// Telerik control TranslatorGroup icon
        /// </summary>
        public override Image IdentifyIcon
        {
            // The icon and the green colour identify this group's locators in the designer.
            get { return Resources.ToolBar; }
        }

        /// <summary>
        /// Load the contained IControlLocators in this group.
        /// </summary>
        public override void LoadLocators()
        {
            // Both translators are registered, so the toolbar and its items are grouped together.
            Translators.Add(new ToolBarTranslator());
            Translators.Add(new ToolBarItemTranslator());
        }
    }
}
