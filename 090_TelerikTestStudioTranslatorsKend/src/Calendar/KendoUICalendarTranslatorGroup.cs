/*
 * Calendar translator group: supplies the calendar icon and registers the one calendar translator
 * when its locators are loaded.
 */
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    public class KendoUICalendarTranslatorGroup : KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
           get { return Properties.Resources.Calendar; }
        }

        public override void LoadLocators()
        {
            Translators.Add(new KendoUICalendarTranslator());
        }
    }
}
