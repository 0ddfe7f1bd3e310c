/*
 * Registers the RadPanelBar translator group with its display name and icon. It loads the
 * translator for the panel bar and the translator for its items.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    public class PanelBarTranslatorGroup : RadControlTranslatorGroup
    {

        public override string ControlName
        {
            get
            {
                return "RadPanelBar";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.PanelBar;
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new PanelBarTranslator());
            // The item translator names PanelBarTranslator as its parent, and both are registered
            // in this group.
            Translators.Add(new PanelBarItemTranslator());
        }
    }
}
