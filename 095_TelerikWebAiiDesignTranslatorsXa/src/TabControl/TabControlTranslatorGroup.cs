using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.PanelBar;
using System.Windows.Forms;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// A class the represents the grouping of all RadTabControl translators.
    /// </summary>
    public class TabControlTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Gets the name of the RadControl..
        /// </summary>
        public override string ControlName
        {
            // This is the group name under which the tab translators are listed.
            get { return "RadTabControl"; }
        }

        /// <summary>
        /// Gets the identification icon of this translator group.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            // The icon comes from the assembly's resources. It is shown next to the group.
            get { return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.TabStrip; }
        }

        /// <summary>
        /// Loads all translators this translator group includes.
        /// </summary>
        public override void LoadLocators()
        {
            // Add the TabControlTranslator translator
            this.Translators.Add(new TabControlTranslator());

            // Add the TabItemTranslator translator
            this.Translators.Add(new TabItemTranslator());
        }
    }
}
