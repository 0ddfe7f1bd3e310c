/*
 * Registers the list view translators as one group, shown with the ListView icon from resources.
 * LoadLocators adds the list view translator and then the item translator, which names the list
 * view translator as its parent.
 */
using System.Drawing;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Properties;


namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    public class KendoUIListViewTranslatorGroup : KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get { return Resources.ListView; }
        }

        public override void LoadLocators()
        {
            Translators.Add(new KendoUIListViewTranslator());
            Translators.Add(new KendoUIListViewItemTranslator()); 
        }
    }
}
