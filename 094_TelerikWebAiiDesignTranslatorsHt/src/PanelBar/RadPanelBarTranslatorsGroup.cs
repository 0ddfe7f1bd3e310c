/*
 * Registers the panel bar translators with the designer as one group. The group supplies a green
 * identifying colour and an icon, maps two RadPanelBar type names to the Telerik.WebAii control
 * types, and adds the item translator and the bar translator to Translators.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public class RadPanelBarTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Filled on first read of TypeMappings and reused after that.
        /// </summary>
        private Dictionary<string, string> mappings = null;

        #region IIntelliTranslatorsGroup Members

        public override Color IdentifyColor
        {
            get { return Color.Green; }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.PanelBar;
            }
        }

        /// <summary>
        /// Each key is a fully qualified name under Telerik.Web.UI.Translators.RadPanelBar, and its
        /// value is the matching Telerik.WebAii.Controls.Html control type name.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadPanelBar.RadPanelBarHtmlControl", "Telerik.WebAii.Controls.Html.RadPanelBar");
                    mappings.Add("Telerik.Web.UI.Translators.RadPanelBar.RadPanelBarItemHtmlControl", "Telerik.WebAii.Controls.Html.RadPanelBarItem");
                }
                return mappings;
            }
        }

        /// <summary>
        /// Adds PanelBarItemTranslator before PanelBarTranslator; each call creates new translator
        /// instances.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new PanelBarItemTranslator());
            Translators.Add(new PanelBarTranslator());
        }

        #endregion
    }
}
