/*
 * Groups the Kendo input translator under the combo box icon and registers a single
 * KendoUIInputTranslator when its locators are loaded.
 */
using System.CodeDom;

using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using System.Drawing;
using Telerik.TestStudio.Translators.KendoUI.Input;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Properties;

namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    public class KendoUIInputTranslatorGroup : KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.ComboBox;
            }
        }

        public override void LoadLocators()
        {
            // Each call adds a new translator instance without checking for one already added.
            Translators.Add(new KendoUIInputTranslator());
        }
    }
}
