/*
 * Registers the RadCoverFlow translator group with its display name, icon and Silverlight
 * technology type. It loads the translator for the control and the translator for its items.
 */
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Xaml;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class CoverFlowTranslatorGroup : RadControlTranslatorGroup
    {

        public override string ControlName
        {
            get
            {
                return "RadCoverFlow";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.CoverFlow;
            }
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                // Marks this group as applying to Silverlight applications.
                return TechnologyType.Silverlight;
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new CoverFlowTranslator());
            // The item translator names CoverFlowTranslator as its parent, and both are registered
            // in this group.
            Translators.Add(new CoverFlowItemTranslator());
        }
    }
}
