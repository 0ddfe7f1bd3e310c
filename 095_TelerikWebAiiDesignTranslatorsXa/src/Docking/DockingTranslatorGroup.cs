/*
 * Groups the docking-related translators under one control name and one icon. LoadLocators fills
 * the inherited Translators collection with nine translators. One is for the docking root and the
 * others are for its parts: split containers, auto-hide areas, tool windows, pane groups, pane
 * headers, panes, document panes and grid resizers.
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;    using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Properties; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public class DockingTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        public override string ControlName
        {
            get
            {
                return "RadDocking";
            }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                // The icon is read from the project resources and appears alongside the
                // "RadDocking" control name.
                return Resources.Docking;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SplitContainerTranslator lists DockingTranslator and ToolWindowTranslator as its parent
        /// locators, and all three are added here.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new DockingTranslator());
            Translators.Add(new SplitContainerTranslator());
            Translators.Add(new AutoHideAreaTranslator());
            Translators.Add(new ToolWindowTranslator());
            Translators.Add(new PaneGroupTranslator());
            Translators.Add(new PaneHeaderTranslator());
            Translators.Add(new PaneTranslator());
            Translators.Add(new DocumentPaneTranslator());
            Translators.Add(new GridResizerTranslator());
        }

        #endregion
    }
}
