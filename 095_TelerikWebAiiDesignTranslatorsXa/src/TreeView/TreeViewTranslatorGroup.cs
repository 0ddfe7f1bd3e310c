/*
 * Groups the RadTreeView translators under the "RadTreeView" name and the tree view icon.
 * LoadLocators adds new tree view, item and panel translator instances, in that order, to the base
 * Translators collection.
 */
using System.Drawing;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Windows;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Xaml;

    public class TreeViewTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get
            {
                return "RadTreeView";
            }
        }
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                // The icon is read from the project's resources each time the property is
                // accessed.
                return Properties.Resources.TreeView;
            }
        }

        public override void LoadLocators()
        {
            base.Translators.Add(new TreeViewTranslator());
            base.Translators.Add(new TreeViewItemTranslator());
            base.Translators.Add(new TreeViewPanelTranslator());
        }
    }
}
