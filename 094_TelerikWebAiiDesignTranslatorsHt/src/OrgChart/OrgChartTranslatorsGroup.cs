/*
 * Registers the org chart translators as one group. It supplies the group's icon and color, the
 * mapping from server-side control type names to the automation control types, and, in
 * LoadLocators, instances of the chart, node, group item and toolbar translators.
 */
using System.Collections.Generic;
using System.Drawing;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Html.Common;

using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartTranslatorsGroup : RadTranslatorGroup
    {
        #region Members
        /// <summary>
        /// This dictionary defines all the mappings between a Telerik.Web.UI control and
        /// corresponding Telerik.WebAii.Controls.Html control.
        /// 
        /// Key = Telerik.Web.UI namespace+assemblyname values only
        /// Value = Automated WebAii specific namespace values only
        /// 
        /// </summary>
        private Dictionary<string, string> mappings;

        #endregion

        #region ITranslatorGroup Impl - Loader Overrides

        public override Image IdentifyIcon
        {
            get
            {
                return Resources.OrgChart;
            }
        }

        /// <summary>
        /// The getter returns Green whatever was last set; the setter only forwards the value to
        /// the base property.
        /// </summary>
        public override Color IdentifyColor
        {
            get
            {
                return Color.Green;
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                // Built once on first read and then reused, which also keeps Dictionary.Add from
                // throwing on a duplicate key in later reads.
                if (mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    // Only the chart and the group item are mapped; RadOrgChartNode has no entry
                    // here.
                    mappings.Add("Telerik.Web.UI.Translators.RadOrgChart.RadOrgChartHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadOrgChart");
                    mappings.Add("Telerik.Web.UI.Translators.RadOrgChart.RadOrgChartItemHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadOrgChartGroupItem");
                }
                return mappings;
            }
        }


        #endregion

        #region ITranslatorGroup Impl - Loadup

        public override void LoadLocators()
        {
            // Each call to LoadLocators adds new instances to Translators.
            this.Translators.Add(new OrgChartTranslator());
            this.Translators.Add(new OrgChartNodeTranslator());
            this.Translators.Add(new OrgChartGroupItemTranslator());
            this.Translators.Add(new OrgChartToolBarTranslator());
        }

        #endregion
    }
}
