/*
 * Wraps a Kendo grid (data-role=grid), reading its options and data-source state through script.
 * It finds its row wrappers through the framework's Find. The row lists are rebuilt on every read,
 * and SelectedIndexes and SelectItembyIndex build on them, so each call searches again and may run
 * one script per row.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoGrid : KendoUIContainerControlBase
    {
        #region "Declarations"

        /// <summary>
        /// Hold the latest results of DataItems and SelectedItems. Each read overwrites them.
        /// </summary>
        IList<KendoGridDataItem> dataItems;
        IList<KendoGridDataItem> selectedItems;
        #endregion

        #region Public methods

        public KendoGrid()
        {
        }

        public KendoGrid(Element element) : base(element)
        { }

        public string Selectable
        {
            get
            {
                // A reply of "false" becomes "not available"; any other reply is returned
                // unchanged.
                string strToInvoke = CallMethod<string>("options.selectable");
                if (strToInvoke.ToLower() == "false")
                    strToInvoke = "not available";
                return strToInvoke;
            }
        }

        public bool Groupable
        {
            get
            {
                // Convert.ToBoolean accepts only "true" or "false", in any letter case, and throws
                // FormatException on any other reply.
                return Convert.ToBoolean(CallMethod<string>("options.groupable"));
            }
        }

        public string Groups
        {
            get
            {
                // Joins the grouped field names, so groups on Name and Age give "name, age" after
                // lower-casing. No grouping gives "n/a".
                string groups = CallMethod<string>("dataSource.group().map(function(item) { return item.field } ).join(', ')");
                if (groups == "")
                    groups = "N/A";
                return groups.ToLower();
            }
        }

        public string Sortable
        {
            get
            {
                // Prefers sortable.mode and falls back to the plain sortable option when mode
                // comes back empty.
                string sortType = CallMethod<string>("options.sortable.mode");
                if (sortType == "")
                    sortType = CallMethod<string>("options.sortable");
                return sortType.ToLower();
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // With an id, the widget is found by id. Otherwise it is found by position among
                // all elements with the same tag name on the page.
                if (this.ID != string.Empty)
                {
                    return "$(\"#" + this.ID + "\").data('kendoGrid')"; ;
                }
                else
                {
                    return "$(\"" + this.TagName + ":eq(" + this.BaseElement.TagNameIndex + ")\").data(\"kendoGrid\")";
                }
            }
        }

        /// <summary>
        /// Get data items in the grid
        /// </summary>
        public IList<KendoGridDataItem> DataItems
        {
            get
            {
                // Keeps only rows whose parent grid has this grid's tag-name index, so rows of
                // other grids are left out.
                dataItems =
                FindItems(
                    item => item.ParentGrid.BaseElement.TagNameIndex == this.BaseElement.TagNameIndex);
                return dataItems;
            }
        }

        /// <summary>
        /// Get selected data items in the grid
        /// </summary>
        public IList<KendoGridDataItem> SelectedItems
        {
            get
            {
                // Unlike DataItems, this filter adds no parent-grid check.
                selectedItems =
                FindItems(
                    item => item.Selected);
                return selectedItems;
            }
        }

        /// <summary>
        /// Get selected data item indexes as an IndexesCollection object
        /// </summary>
        public IndexesCollection SelectedIndexes
        {
            get
            {
                // Each index comes from the row's ItemIndex, which runs a script per row. Indexes
                // appear in the order Find returned the rows.
                IndexesCollection indexesCollection = new IndexesCollection();
                foreach(KendoGridDataItem item in this.SelectedItems)
                {
                    indexesCollection.Add(item.ItemIndex);
                }
                return indexesCollection;
            }
        }

        #endregion

        #region Override methods
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                ValidateControl();
            }
            catch (Exception ex)
            {
                // Lets the base class record the failure, then rethrows with the original stack
                // trace.
                base.AssignFailed(ex);
                throw;
            }
        }
        #endregion

        #region Internal methods

        public IList<KendoGridDataItem> FindItems(Predicate<KendoGridDataItem> predicate)
        {
            // Copies the found rows into a new list that belongs to the caller.
            return new List<KendoGridDataItem>(Find.AllByCustom(predicate));
        }

        public void ClearSelection()
        {
            CallMethod<string>("clearSelection()");
        }

        public void SelectItembyIndex(int index)
        {
            // Takes the index-th data item and selects the tbody's direct child tr at that row's
            // sibling index. An index past the end of DataItems throws
            // ArgumentOutOfRangeException.
            CallMethod<string>(string.Format("select({0}.tbody.find('>tr:eq({1})'))", ClientSideLocator, DataItems[index].BaseElement.AbsoluteSiblingTagIndex));
        }
        #endregion

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("data-role=grid");
        }
    }
}
