/*
 * Bundles the splitter translators into one group with an icon and a type map. LoadLocators
 * registers one instance each of the splitter, bar, pane, sliding pane and sliding zone
 * translators. TypeMappings links five type names under Telerik.Web.UI.Translators.RadSplitter to
 * control classes in Telerik.WebAii.Controls.Html.
 */
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    public class SplitterTranslatorGroup : RadTranslatorGroup
    {
        private Dictionary<string, string> mappings;
        public override Image IdentifyIcon
        {
            get { return Resources.Splitter; }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // Filled once on first access; Dictionary.Add throws on a duplicate key, so each
                // source name may appear only once in this list.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Keys are the translator-side type names and values are the control classes
                    // they map to, for example the splitter control to RadSplitter.
                    mappings.Add("Telerik.Web.UI.Translators.RadSplitter.RadSplitterHtmlControl", "Telerik.WebAii.Controls.Html.RadSplitter");
                    mappings.Add("Telerik.Web.UI.Translators.RadSplitter.RadSplitterPaneHtmlControl", "Telerik.WebAii.Controls.Html.RadPane");
                    mappings.Add("Telerik.Web.UI.Translators.RadSplitter.RadSlidingZoneHtmlControl", "Telerik.WebAii.Controls.Html.RadSlidingZone");
                    mappings.Add("Telerik.Web.UI.Translators.RadSplitter.RadSlidingPaneHtmlControl", "Telerik.WebAii.Controls.Html.RadSlidingPane");
                    mappings.Add("Telerik.Web.UI.Translators.RadSplitter.RadSplitBarHtmlControl", "Telerik.WebAii.Controls.Html.RadSplitBar");
                }
                return mappings;
            }
        }

        

        public override void LoadLocators()
        {
            // The splitter translator is the parent locator named by the bar, pane and sliding
            // zone translators, and the sliding zone translator is the parent named by the sliding
            // pane translator.
            base.Translators.Add(new SplitterTranslator());
            base.Translators.Add(new SplitBarTranslator());
            base.Translators.Add(new PaneTranslator());
            base.Translators.Add(new SlidingPaneTranslator());
            base.Translators.Add(new SlidingZoneTranslator());
        }
    }
}
