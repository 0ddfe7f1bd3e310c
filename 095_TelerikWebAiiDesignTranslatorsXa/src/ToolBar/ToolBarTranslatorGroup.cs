/*
 * Groups the toolbar and toolbar-tray translators under one control name and icon, so they are
 * offered together.
 */
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design;
using System.Drawing.Design;
using System.Resources;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    public class ToolBarTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Appends the two translators in a fixed order: toolbar, then tray.
        /// </summary>
        public override void LoadLocators()
        {
            base.Translators.Add(new ToolBarTranslator());
            base.Translators.Add(new ToolBarTrayTranslator());
        }

        public override string ControlName
        {
            get
            {
                return "RadToolBar";
            }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.Toolbar; }
        }
    }
}
