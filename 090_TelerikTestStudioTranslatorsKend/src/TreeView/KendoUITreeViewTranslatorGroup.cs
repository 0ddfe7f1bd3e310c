/*
 * Groups the Kendo tree view and tree node translators under the tree view icon. LoadLocators adds
 * the tree view translator before the node translator, creating new instances on each call.
 */
using System.Drawing;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    public class KendoUITreeViewTranslatorGroup : KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get { return Resources.TreeView; }
        }

        public override void LoadLocators()
        {
            Translators.Add(new KendoUITreeViewTranslator());
            Translators.Add(new KendoUITreeNodeTranslator());
        }
    }
}
