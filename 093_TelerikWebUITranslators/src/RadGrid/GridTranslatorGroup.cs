/*
 * Groups the RadGrid translators under one grid icon taken from the project resources.
 * LoadLocators adds one instance of each grid part's translator, covering the whole grid, table
 * views, header cells, filter, data and edit items, data cells, the group panel, group headers and
 * the pager.
 */
using System.Drawing;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// RadGrid translator group
    /// </summary>
    public class GridTranslatorGroup : RadTranslatorGroup
    {
        #region Override Methods

        /// <summary>
        /// Gets the IdentifyIcon
        /// </summary>
        public override Image IdentifyIcon
        {
            // The icon is read from the generated resources class on every access.
            get { return Properties.Resources.Grid; }
        }

        /// <summary>
        /// Loads the translators
        /// </summary>
        public override void LoadLocators()
        {

            // Basic translators
            Translators.Add(new GridTranslator());
            Translators.Add(new GridTableViewTranslator());
            Translators.Add(new GridHeaderCellTranslator());
            Translators.Add(new GridFilterItemTranslator());
            Translators.Add(new GridDataItemTranslator());
            Translators.Add(new GridEditFormTranslator());
            Translators.Add(new GridDataCellTranslator());
            Translators.Add(new GridGroupPanelTranslator());
            Translators.Add(new GridGroupHeaderTranslator());
            Translators.Add(new GridPagerTranslator());
        }

        #endregion
    }
}
