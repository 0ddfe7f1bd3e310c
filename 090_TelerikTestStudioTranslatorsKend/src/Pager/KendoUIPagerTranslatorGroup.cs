/*
 * Groups the pager translator under the Kendo UI translators, shows the Pager image as its icon
 * and registers one KendoUIPagerTranslator when LoadLocators runs.
 */
using System.Drawing;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Pager
{
    public class KendoUIPagerTranslatorGroup : KendoUITranslatorGroup
    {
		public override System.Drawing.Image IdentifyIcon
		{
			get { return Properties.Resources.Pager; }
		}

        public override void LoadLocators()
        {
            Translators.Add(new KendoUIPagerTranslator());
        }
    }
}
