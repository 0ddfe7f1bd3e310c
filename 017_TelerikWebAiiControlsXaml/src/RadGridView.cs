/*
 * Extends the data-control wrapper for RadGridView with grouping support. Group rows and group
 * header rows are found by scanning the virtualizing panel's children for their XAML tags. When
 * grouping is active, Rows gathers data rows through the group rows instead of the base lookup.
 * Grouping actions drag a header cell to the group panel, close group panel items, or expand and
 * collapse rows found by index or header text, and each is followed by Refresh.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.GridView.GroupRow;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Xaml Control wrapper class used for automating controls found in the Xaml/RadGridView.
    /// </summary>
    public class RadGridView : GridViewDataControl, IRadGridView, IGridViewDataControl
    {
        #region Private Members

        #region Private Fields

        private List<GridViewRow> rows;
        private List<GridViewGroupRow> groupRows;
        private List<GroupHeaderRow> groupHeaderRows;

        #endregion // Private Fields

        #endregion // Private Members

        #region Constructor

        public RadGridView()
            : base()
        {
        }

        #endregion // Constructor


        #region Public Methods
        

        /// <summary>
        /// Gets all rows in this data control
        /// </summary>
        public override IList<GridViewRow> Rows
        {
            get
            {
                // For example, two groups with 4 and 6 rows give a 10-row list in group order, and
                // each group's Rows itself descends into subgroups. With no group rows, the base
                // lookup is used unchanged.
                if (this.GroupRows.Count > 0)
                {
                    rows = new List<GridViewRow>();
                    foreach (var item in GroupRows)
                    {
                        rows.AddRange(item.Rows);
                    }
                    return rows;
                }
                
                return base.Rows;
            }
        }

        public IList<GridViewGroupRow> GroupRows
        {
            get
            {
                // Refreshed first so the scan sees the current children; GroupHeaderRows scans
                // without this refresh.
                VirtualizingPanel.Refresh();

                groupRows = new List<GridViewGroupRow>();
                foreach (var item in VirtualizingPanel.Children)
                {
                    if ("gridviewgrouprow".Equals(item.XamlTag))
                        groupRows.Add(item.CastAs<GridViewGroupRow>());
                }
                return groupRows;
            }
        }

        public IList<GroupHeaderRow> GroupHeaderRows
        {
            get
            {
                groupHeaderRows = new List<GroupHeaderRow>();
                foreach (var item in VirtualizingPanel.Children)
                {
                    if ("groupheaderrow".Equals(item.XamlTag))
                        groupHeaderRows.Add(item.CastAs<GroupHeaderRow>());
                }
                return groupHeaderRows;
            }
        }

        /// <summary>
        /// Clears the group row field alongside the base reset; the getters rebuild their lists on
        /// every read regardless.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            this.groupRows = null;
        }

        /// <summary>
        /// The index selects a cell of HeaderRow, which is dragged onto the group panel. The grid
        /// is then refreshed so GroupRows reflects the new grouping.
        /// </summary>
        public void GroupBy(int headerCellIndex)
        {
            HeaderRow.DragHeaderCellToGroupPanel(headerCellIndex);
            Refresh();
        }

        #region GroupPanel Methods

        public GridViewGroupPanel GroupPanel
        {
            get
            {
                return Find.ByName<GridViewGroupPanel>("PART_GroupPanel");
            }
        }

        /// <summary>
        /// The index is zero-based into GroupPanel.Items. Closing calls the item's Close, which
        /// closes its first cell.
        /// </summary>
        public void GroupPanelItemClose(int groupPanelItemIndex)
        {
            GroupPanel.Items[groupPanelItemIndex].Close();
            Refresh();
        }

        #endregion // GroupPanel Methods

        #region GroupRow Methods

        /// <summary>
        /// rowIndex counts only group rows among the panel children, not data rows. Expand throws
        /// InvalidOperationException if that row is already expanded.
        /// </summary>
        public void ExpandGroupRow(int rowIndex)
        {
            GroupRows[rowIndex].Expand();
            Refresh();
        }

        public void CollapseGroupRow(int rowIndex)
        {
            GroupRows[rowIndex].Collapse();
            Refresh();
        }

        #endregion // GroupRow Methods

        #region GroupHeaderRow Methods

        public void ExpandGroupHeaderRow(string header)
        {
            // Takes the first row whose Header equals the text exactly. When none matches, nothing
            // is expanded and no exception is thrown, but Refresh still runs.
            GroupHeaderRow grouoHeaderRow = GroupHeaderRows.Where(g => g.Header == header).FirstOrDefault();
            if (grouoHeaderRow != null)
                grouoHeaderRow.Expand();

            Refresh();
        }

        public void CollapseGroupHeaderRow(string header)
        {
            GroupHeaderRow grouoHeaderRow = GroupHeaderRows.Where(g => g.Header == header).FirstOrDefault();
            if (grouoHeaderRow != null)
                grouoHeaderRow.Collapse();

            Refresh();
        }

        #endregion // GroupHeaderRow Methods

        #endregion // Public Methods

        #region Explicit Interface Methods

        void IRadGridView.ExpandGroupRow(int rowIndex)
        {
            ExpandGroupRow(rowIndex);
        }

        void IRadGridView.CollapseGroupRow(int rowIndex)
        {
            CollapseGroupRow(rowIndex);
        }

        void IRadGridView.GroupPanelItemClose(int groupPanelItemIndex)
        {
            GroupPanelItemClose(groupPanelItemIndex);
        }

        void IRadGridView.ExpandGroupHeaderRow(string header)
        {
            ExpandGroupHeaderRow(header);
        }

        void IRadGridView.CollapseGroupHeaderRow(string header)
        {
            CollapseGroupHeaderRow(header);
        }

        #endregion // Explicit Interface Methods

        #region Explicit Interface Properties

        /// <summary>
        /// Each read returns a new list, so changes to it do not affect the grid.
        /// </summary>
        List<IGridViewGroupRow> IRadGridView.GroupRows
        {
            get
            {
                return GroupRows.Select(r => (IGridViewGroupRow)r).ToList();
            }
        }

        List<IGroupHeaderRow> IRadGridView.GroupHeaderRows
        {
            get
            {
                return GroupHeaderRows.Select(r => (IGroupHeaderRow)r).ToList();
            }
        }

        IGridViewGroupPanel IRadGridView.GroupPanel
        {
            get
            {
                return GroupPanel;
            }
        }

        #endregion // Explicit Interface Properties

        
    }

}
