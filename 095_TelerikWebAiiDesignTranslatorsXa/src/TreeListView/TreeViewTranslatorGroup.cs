using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// Translator group for the RadTreeListView
    /// </summary>
    public class TreeViewTranslatorGroup : Common.RadControlTranslatorGroup
    {
        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        public override string ControlName
        {
            // Name shown for the group in the tool.
            get { return "RadTreeListView"; }
        }

        /// <summary>
        /// Gets the identify icon for the group.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.TreeListView; }
        }

        /// <summary>
        /// Gets the technology type that the group is for.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }

        /// <summary>
        /// Loads the locators for the group.
        /// </summary>
        public override void LoadLocators()
        {
            // Load the translators
            Translators.Add(new TreeListViewTranslator());
            // Item, column and cell translators name TreeListViewTranslator or
            // TreeListViewItemTranslator as their parent locator, so all four must belong to this
            // group.
            Translators.Add(new TreeListViewItemTranslator());
            Translators.Add(new TreeListViewColumnTranslator());
            Translators.Add(new TreeListViewCellTranslator());
        }
    }
}
