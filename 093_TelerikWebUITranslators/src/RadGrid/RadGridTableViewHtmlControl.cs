using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Represents the RadGridTableViewHtmlControl class for the RadGrid Server-Side control. 
    /// This class models an underlying HTML instance of the component, providing methods and events 
    /// that are based on the server-side object that may not exist for other types of controls. 
    /// To simplify access to this class, it is useful to define a member field variable that holds 
    /// an instance of it. The member variable combined with the Test Automation Framework's 
    /// dynamically generated "Mapping" class provides easy access to this class. Example: 
    /// "Mapping.RadGridTableViewHtmlControl GridTableViewObject = new Mapping.RadGridTableViewHtmlControl();"
    /// </summary>
    public class RadGridTableViewHtmlControl : HtmlTable
    {
        private FindParam gridTableLocator;
        private string gridId;
        private HtmlTableRow commandItem;

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the RadGridTableViewHtmlControl.
        /// </summary>
        public RadGridTableViewHtmlControl()
            : base()
        {
            InitializeGridTableLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadGridTableViewHtmlControl using an Element.
        /// </summary>
        /// <param name="element">The element to create this instance with.</param>
        public RadGridTableViewHtmlControl(Element element)
            : base(element)
        {
            InitializeGridTableLocator();
        }

        #endregion

        #region Overriden Properties

        /// <summary>
        /// Returns the locator for this instance.
        /// </summary>
        public override FindParam Locator
        {
            get
            {
                return this.gridTableLocator;
            }
        }

        /// <summary>
        /// Returns the ClientSideLocator for this instance.
        /// This is used to expose Microsoft Client-Side objects.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // For example, an ID of "Grid1_ctl00" gives "$find('Grid1_ctl00')".
                return string.Format("$find('{0}')", ID);
            }
        }

        #endregion

        /// <summary>
        /// Returns a list with all data item controls in RadGridTableView. 
        /// Virtual and scrolling items are also qualified.
        /// </summary>
        public IList<RadGridDataItemHtmlControl> DataItems
        {
            get
            {
                // The client data items are built first, so that the search finds item rows that
                // have not been created yet.
                InitializeDataItems();
                return new List<RadGridDataItemHtmlControl>(Find.AllControls<RadGridDataItemHtmlControl>());
            }
        }

        /// <summary>
        /// Returns a list with selected data item controls in RadGridTableView.
        /// </summary>
        public IList<RadGridDataItemHtmlControl> SelectedItems
        {
            get
            {
                // Returns null instead of an empty list when row selection is off, so callers must
                // check for null.
                if (AllowRowSelection == false)
                {
                    return null;
                }
                return this.FindItems(delegate(RadGridDataItemHtmlControl item)
                                         {
                                             return item.Selected;
                                         });
            }
        }

        /// <summary>
        /// Returns a boolean that represents the RadGridTableView's AllowRowSelection property value.
        /// </summary>
        public bool AllowRowSelection
        {
            get
            {
                return (Parent<RadGridHtmlControl>()).AllowRowSelection;
            }
        }

        /// <summary>
        /// Represents the PageSize property for RadGridTableView.
        /// </summary>
        public int PageSize
        {
            get
            {
                return CallMethod<int>("get_pageSize()");
            }
        }

        /// <summary>
        /// Represents the read only property CurrentPageIndex for RadGridTableView.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return CallMethod<int>("get_currentPageIndex()");
            }
        }

        /// <summary>
        /// Represents the read only property PageCount for RadGridTableView.
        /// </summary>
        public int PageCount
        {
            get
            {
                return CallMethod<int>("get_pageCount()");
            }
        }

        /// <summary>
        /// Representes the read only property IsItemInserted for RadGridTableView.
        /// </summary>
        public bool IsItemInserted
        {
            get
            {
                return CallMethod<bool>("get_isItemInserted()");
            }
        }

        /// <summary>
        /// Representes the read only property IsFilterItemVisible for RadGridTableView.
        /// </summary>
        public bool IsFilterItemVisible
        {
            get
            {
                // The second argument gives false as the value to use when the call does not
                // return one.
                return CallMethod<bool>("get_isFilterItemVisible()", false);
            }
        }

        /// <summary>
        /// Representes the read only property VirtualItemCount for RadGridTableView.
        /// </summary>
        public int VirtualItemCount
        {
            get
            {
                return CallMethod<int>("get_virtualItemCount()");
            }
        }

        /// <summary>
        /// Assigns an Element to this control instance.
        /// </summary>
        /// <param name="e">The element to assign.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // This information can be used when displaying error messages
                if (ValidateControl())
                {
                    // The grid id is the part of the table id before the first underscore, so
                    // "Grid1_ctl00" gives "Grid1"; an id with no underscore makes Substring throw.
                    this.gridId = ID.Substring(0, ID.IndexOf('_'));

                    // Find the command item
                    if (HeadRows.Count > 0)
                    {
                        // When several head rows are command items, the last one wins.
                        foreach (HtmlTableRow row in HeadRows)
                        {
                            GridItemType type =
                                GridTableItemIdentifier.GetItemType(row);
                            if (type == GridItemType.CommandItem)
                            {
                                this.commandItem = row;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This information can be used when displaying error messages
                this.AssignFailed(ex);
                // The failure is recorded and then rethrown, so the caller still sees the original
                // exception.
                throw;
            }
        }

        /// <summary>
        /// Executes a find and retrieves all underlying item controls that meet your find criteria.
        /// </summary>
        /// <typeparam name="T">The super type for all items.</typeparam>
        /// <param name="predicate">A nested delegate method that evaluates each T item.
        /// <code>
        ///delegate(T item)
        ///{
        ///    return (item.Selected == true) &amp;&amp; (item.ItemIndex % 2 != 0);
        ///}</code>
        /// </param>
        /// <returns>The set of T items that meet any predicate match criteria.</returns>
        public IList<RadGridDataItemHtmlControl> FindItems(Predicate<RadGridDataItemHtmlControl> predicate)
        {
            InitializeDataItems();
            return new List<RadGridDataItemHtmlControl>(Find.AllByCustom<RadGridDataItemHtmlControl>(predicate));
        }

        /// <summary>
        /// Selects one or more rows in the grid in Windows forms manner (ctrl + click)
        /// </summary>
        /// <param name="itemIndexes">Item indexes to select</param>
        public void SelectItems(params int[] itemIndexes)
        {
            // Control is held only when more than one item is chosen, so a single index gives a
            // plain click that replaces the selection.
            if (itemIndexes.Length > 1)
            {
                this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.ControlKey);
            }
            try
            {
                foreach (int itemIndex in itemIndexes)
                {
                    // DataItems is read again for each index, so each click sees the current item
                    // list; an index out of range throws, and Control is released before it leaves.
                    this.DataItems[itemIndex].Click();
                }
            }
            finally
            {
                if (itemIndexes.Length > 1)
                {
                    this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.ControlKey);
                }
            }
        }

        /// <summary>
        /// Clears all the selected rows in the grid
        /// </summary>
        public void ClearSelectedItems()
        {
            CallMethod<string>("clearSelectedItems()");
        }

        /// <summary>
        /// Performs a command operation
        /// </summary>
        /// <param name="commandType">The type of the command GridCommandItemType.AddNew or GridCommandItemType.Refresh</param>
        public void CommandAction(GridCommandItemType commandType)
        {
            string strUrl = string.Empty;
            switch (commandType)
            {
                case GridCommandItemType.AddNew:
                    // Command buttons are found by a suffix on the anchor id; any other command
                    // type leaves an empty suffix, which every id matches.
                    strUrl = "InitInsertButton";
                    break;
                case GridCommandItemType.Refresh:
                    strUrl = "RebindGridButton";
                    break;
                default:
                    break;
            }

            if (commandItem == null)
            {
                // Commands need the command row found in AssignElement.
                throw new InvalidOperationException("Command item is not available!");
            }
            HtmlTable commandTable =
                commandItem.Cells[0].Find.ByTagIndex<HtmlTable>("table", 0);
            List<HtmlTableCell> cells =
                commandTable.BodyRows[0].Cells;
            foreach (HtmlTableCell cell in cells)
            {
                HtmlAnchor control =
                    cell.Find.ByTagIndex<HtmlAnchor>("a", 0);
                string id = control.BaseElement.IdAttributeValue;
                // The anchor must start with this grid's id, so that a button of another grid on
                // the page is not clicked.
                if (id.StartsWith(gridId, StringComparison.CurrentCulture) &&
                    id.EndsWith(strUrl, StringComparison.CurrentCulture))
                {
                    control.Click();
                    // Only the first matching button is clicked; if none matches, nothing happens
                    // and no error is raised.
                    return;
                }
            }
        }

        #region private methods

        private void InitializeDataItems()
        {
            CallMethod("get_dataItems()");
        }

        private void InitializeGridTableLocator()
        {
            // Matches tables whose class contains "Table" and whose id does not contain "_Pager"
            // or "_TopPager", so pager tables are left out.
            gridTableLocator = new FindParam(new string[] { "class=~Table",
                                                            "id=!_Pager",
                                                            "id=!_TopPager"});
            gridTableLocator.TagName = "table";
        }
        #endregion
    }
}
