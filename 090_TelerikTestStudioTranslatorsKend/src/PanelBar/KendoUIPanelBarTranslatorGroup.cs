/*
 * Groups the panel bar translators under one icon. LoadLocators registers the individual-panel
 * translator and the panel bar container translator in the group's Translators collection.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Drawing;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using ArtOfTest.Common;

using System.Runtime.CompilerServices;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;




namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class KendoUIPanelBarTranslatorGroup : KendoUITranslatorGroup
    {
        public override Image IdentifyIcon
        {
            get
            {
                // The icon comes from the project's PanelBar image resource.
                return Resources.PanelBar;
            }
        }

        public override void  LoadLocators()
        {
            // The panel translator is added before its parent panel bar translator.
            Translators.Add(new KendoUIPanelTranslator());
            Translators.Add(new KendoUIPanelBarTranslator());
        }
    }
}
