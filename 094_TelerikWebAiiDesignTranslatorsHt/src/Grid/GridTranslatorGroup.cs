/*
 * Groups the RadGrid translators for the designer by supplying an icon, a table of type-name
 * mappings and the list of translators. TypeMappings is built on first read and reused afterwards.
 * Each key is a type name under Telerik.Web.UI.Translators.RadGrid, the namespace the descriptors'
 * data contracts also use, and each value is the matching control type under
 * Telerik.WebAii.Controls.Html. LoadLocators creates thirteen translators, from the grid itself
 * down to its cells, pagers, group panel and filter context menu.
 */
using System.Collections.Generic;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class GridTranslatorGroup : RadTranslatorGroup
    {
        #region Fields

        /// <summary>
        /// Null until TypeMappings is first read, then returned on every later read.
        /// </summary>
        private Dictionary<string, string> mappings;

        #endregion //Fields

        #region Public Properties

        public override Image IdentifyIcon
        {
            get
            {
                return Properties.Resources.Grid;
            }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    // Dictionary.Add throws on a repeated key, so each name added here must be
                    // unique; the eleven names below are.
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridDataCellHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridDataCell");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridDataItemHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridDataItem");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridEditFormHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridEditForm");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridFilterItemHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridFilterItem");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridFooterCellHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridFooterCell");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridGroupHeaderHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridGroupHeader");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridGroupPanelHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridGroupPanel");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadGrid");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridPagerHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridPager");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridTableHeaderHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridTableHeader");
                    mappings.Add("Telerik.Web.UI.Translators.RadGrid.RadGridTableViewHtmlControl",
                        "Telerik.WebAii.Controls.Html.GridTableView");
                }
                return mappings;
            }
        }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// Creates new translator instances on each call and adds them in this fixed order.
        /// </summary>
        public override void LoadLocators()
        {
            this.Translators.Add(new GridTranslator());

            this.Translators.Add(new GridTableViewTranslator());

            this.Translators.Add(new GridTableHeaderTranslator());

            this.Translators.Add(new GridFilterItemTranslator());

            this.Translators.Add(new GridDataItemTranslator());

            this.Translators.Add(new GridEditFormTranslator());

            this.Translators.Add(new GridDataCellTranslator());

            this.Translators.Add(new GridGroupPanelTranslator());

            this.Translators.Add(new GridGroupHeaderTranslator());

            this.Translators.Add(new GridPagerTranslator());

            this.Translators.Add(new GridFooterCellTranslator());

            this.Translators.Add(new GridGroupPanelItemTranslator());

            this.Translators.Add(new GridFilterContextMenuTranslator());
        }
        #endregion //Public Methods
    }
}
