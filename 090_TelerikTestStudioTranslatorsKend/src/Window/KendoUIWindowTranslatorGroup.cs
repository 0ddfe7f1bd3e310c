/*
 * Registers the Kendo window translator with the designer as its own group, with the Window
 * resource image as its icon.
 */
namespace Telerik.TestStudio.Translators.KendoUI.Window
{
    #region using declarations 
    using System.Drawing;
    using System.Windows.Forms;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.TestTemplates;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    using Telerik.TestStudio.Translators.KendoUI.TreeView;
    #endregion

    /// <summary>
    /// WindowTranslatorGroup class
    /// </summary>
    public class KendoUIWindowTranslatorGroup : KendoUITranslatorGroup
    {
        #region constructors

        public KendoUIWindowTranslatorGroup()
            : base()
        { }

        #endregion
        #region override

        /// <see cref="ArtOfTest.Common.Translators.extensibilityTranslatorGroup.IdentifyIcon"/>
        public override Image IdentifyIcon
        {
            // The image comes from the project's resources under the name Window.
            get { return Telerik.TestStudio.Translators.KendoUI.Properties.Resources.Window; }
        }

        /// <see cref="ArtOfTest.Common.Translators.translatorGroup.loadLocators()"/>
        public override void LoadLocators()
        {
            // Only one translator is added, so this group locates Kendo windows only.
            this.Translators.Add(new KendoUIWindowTranslator());
        }
        #endregion
    }
}
