using System;
using System.Collections.Generic;
using System.Globalization;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    using ArtOfTest.Common;


    /// <summary>
    /// Represents the Telerik RadGrid's table
    /// </summary>
    public class GridTableView : HtmlTable
    {
        /// <summary>
        /// Matches any table whose class contains "Table" and whose id does not contain "_Header",
        /// "_Pager" or "_TopPager"; it is built in InitializeGridTableLocator by both constructors.
        /// </summary>
        private HtmlFindExpression gridTableLocator;
        private string gridId;
        private HtmlTableRow commandItemTop, commandItemBottom;
        private List<GridGroupHeader> groupHeaders;
        private IList<GridDataItem> selectedItems;
        private IList<GridDataCell> selectedCells;
        private IList<GridDataItem> dataItems;
        private IList<GridDataItem> editedItems;
        private IndexesCollection editedIndexes;
        private IList<GridDataItem> expandedItems;
        private bool hasMultiColumnHeaders;
 
        #region Initialization
 
        public GridTableView()
        {
            InitializeGridTableLocator();
        }
 
        public GridTableView(Element element) : base(element)
        {
            InitializeGridTableLocator();
        }

        /// <summary>
        /// If overriden, returns the locator expression that will be used to identify
        /// the unique datatable user control on the page.
        /// This expression is a unique identifier that is generated internally by the compiler
        /// that identifies and finds a single user control within a given AutPage.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return gridTableLocator; }
        }

        /// <summary>
        /// If ovverriden, provides a client side locator the is used to locate a client
        /// object relevant to the specific Control.
        /// 
        /// In most cases, this provides the refence to the underlying component object model.
        /// 
        /// Provide the right scripts for each control.
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID) ;}
        }

        /// <summary>
        /// Gets the name of the gridtableview.
        /// </summary>
        /// <value>The name of the grid table view.</value>
        public string Name
        {
            get { return CallMethod<string>("get_name()"); }
        }
        #endregion

        /// <summary>
        /// Gets the control assert.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }



        /// <summary>
        /// Gets the group headers.
        /// </summary>
        /// <value>The groups.</value>
        public IList<GridGroupHeader> Groups
        {
            get
            {
                // Built on first access and then cached until AssignElement resets it, so later
                // group changes on the page are not seen without reassigning the element.
                if(groupHeaders == null)
                {
                    groupHeaders = new List<GridGroupHeader>(Find.AllByCustom<GridGroupHeader>(delegate(GridGroupHeader header)
                    {
                        // Keeps only headers whose nearest parent table is this view, not those of
                        // nested tables.
                        return header.Parent<HtmlTable>().ID.Equals(this.ID);
                    }));
                }
                return groupHeaders;
            }
        }

        /// <summary>
        /// Gets the data items.
        /// </summary>
        /// <value>The data items.</value>
        public IList<GridDataItem> DataItems
        {
            get
            {
                if(dataItems == null)
                {
                    dataItems = FindItems(delegate(GridDataItem item)
                    {
                        // A row counts only if its nearest parent table is this view, which leaves
                        // out rows of nested detail tables. Rows hidden by an inline display:none
                        // style are also skipped; the style is lower-cased and its spaces removed
                        // first, so "Display: None" matches as well.
                        return item.Parent<HtmlTable>().ID.Equals(this.ID) && !item.BaseElement.GetAttributeValueOrEmpty("style").ToLower(CultureInfo.CurrentCulture).Replace(" ", "").Contains("display:none");
                    });
                }
                return dataItems;
            }
        }


        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public IList<GridDataItem> SelectedItems
        {
            get
            {
                // Cached after the first read. Only AssignElement clears it, and SelectItem's
                // Refresh does not touch this field directly, so a stale list can survive a
                // selection change.
                if (selectedItems == null )
                {
                    selectedItems = FindItems(delegate(GridDataItem item)
                    {
                        return item.Selected;
                    });
                }

                return selectedItems;
            }
        }

        /// <summary>
        /// Gets the selected cells.
        /// </summary>
        /// <value>The selected cells.</value>
        public IList<GridDataCell> SelectedCells
        {
            get
            {
                // Cached after the first read until AssignElement clears it.
                if (selectedCells == null)
                {
                    selectedCells = FindCells(delegate(GridDataCell cell)
                                                  {
                                                      return cell.Selected;
                                                  });
                }

                return selectedCells;
            }
        }

        /// <summary>
        /// Gets the edited items.
        /// </summary>
        /// <value>The edited items.</value>
        public IList<GridDataItem> EditedItems
        {
            get
            {
                // Cached after the first read until AssignElement clears it.
                if(editedItems == null)
                {
                    editedItems = FindItems(delegate(GridDataItem item)
                                                {
                                                    return item.Edited;
                                                });
                }
                return editedItems;
            }
        }

        /// <summary>
        /// Gets the edited data item indexes.
        /// </summary>
        /// <value>The edited indexes.</value>
        public IndexesCollection EditedIndexes
        {
            get
            {
                // Built from EditedItems, so it shares that list's caching; AssignElement resets it.
                if(editedIndexes == null)
                {
                    editedIndexes = new IndexesCollection();
                    foreach(var editedItem in EditedItems)
                    {
                        editedIndexes.Add(editedItem.ItemIndex);
                    }
                }
                return editedIndexes;
            }
        }

        /// <summary>
        /// Gets the expanded items.
        /// </summary>
        /// <value>The expanded items.</value>
        public IList<GridDataItem> ExpandedItems
        {
            get
            {
                // Unlike the other item lists, this one is searched again on every read, so it
                // always reflects the current expanded state.
                expandedItems = FindItems(delegate(GridDataItem item)
                                              {
                                                  return item.Expanded;
                                              });
                return expandedItems;
            }
        }
        

        /// <summary>
        /// Gets a collection of the indexes of the items (rows) that are currently expanded
        /// </summary>
        /// <value>The expanded indexes.</value>
        public IndexesCollection ExpandedIndexes
        {
            get
            {
                IndexesCollection expandedIndexes = new IndexesCollection();
                foreach(var item in ExpandedItems)
                {
                    expandedIndexes.Add(item.ItemIndex);
                }
                return expandedIndexes;
            }
        }

        /// <summary>
        /// Gets a value indicating whether grid's [allow row selection].
        /// </summary>
        /// <value><c>true</c> if [allow row selection]; otherwise, <c>false</c>.</value>
        public bool AllowRowSelection
        {
            get
            {
                return Parent<RadGrid>().AllowRowSelection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether grid's [allow multi-row selection].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [allow multi-row selection]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowMultiRowSelection
        {
            get
            {
                return Parent<RadGrid>().AllowMultiRowSelection;
            }
        }

        /// <summary>
        /// Gets the edit mode.
        /// </summary>
        /// <value>The edit mode of the table view.</value>
        public string EditMode
        {
            get
            {
                return CallMethod<string>("_data.EditMode");
            }
        }

        /// <summary>
        /// Gets grid's batch edit type.
        /// </summary>
        public string BatchEditType
        {
            get
            {
                return CallMethod<string>("_data._batchEditingSettings.editType");
            }
        }

        /// <summary>
        /// Gets the page size.
        /// </summary>
        /// <value>The size of the page.</value>
        public int PageSize
        {
            get
            {
                return CallMethod<int>("get_pageSize()");
            }
        }

        /// <summary>
        /// Gets the current index of the page.
        /// </summary>
        /// <value>The index of the current page.</value>
        public int CurrentPageIndex
        {
            get
            {
                return CallMethod<int>("get_currentPageIndex()");
            }
        }

        /// <summary>
        /// Gets the number of pages in the grid.
        /// </summary>
        /// <value>The page count.</value>
        public int PageCount
        {
            get
            {
                return CallMethod<int>("get_pageCount()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether grid's insert item is active.
        /// </summary>
        /// <value><c>true</c> if item is inserted; otherwise, <c>false</c>.</value>
        public bool IsItemInserted
        {
            get
            {
                return CallMethod<bool>("get_isItemInserted()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the filter item is visible
        /// </summary>
        /// <value><c>true</c> if [this instance is filter item visible]; otherwise, <c>false</c>.</value>
        public bool IsFilterItemVisible
        {
            get
            {
                return CallMethod<bool>("get_isFilterItemVisible()", false);
            }
        }

        public bool AllowMultiColumnSorting
        {
            get
            {
                return CallMethod<bool>("get_allowMultiColumnSorting()", false);
            }
        }
        

        /// <summary>
        /// Gets the number of items in the grid.
        /// </summary>
        /// <value>The virtual item count.</value>
        public int VirtualItemCount
        {
            get
            {
                return CallMethod<int>("get_virtualItemCount()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether grid can insert.
        /// </summary>
        /// <value><c>true</c> if [can insert]; otherwise, <c>false</c>.</value>
        public bool CanInsertItem
        {
            get
            {
                // True when a command row exists in either the header or the footer; whether an
                // insert button exists is not checked.
                return CommandItemTop != null || CommandItemBottom != null;
            }
        }

        private HtmlTableRow CommandItemTop
        {
            get
            {
                // The first header row with exactly the class "rgCommandRow" is cached. If none is
                // found, the search runs again on the next read.
                if(commandItemTop == null)
                {
                    foreach(var row in HeadRows)
                    {
                        if(IsGridCommandItem(row))
                        {
                            commandItemTop = row;
                            break;
                        }
                    }
                }
                return commandItemTop;
            }
        }

        private HtmlTableRow CommandItemBottom
        {
            get
            {
                if(commandItemBottom == null)
                {
                    foreach(var row in FootRows)
                    {
                        if(IsGridCommandItem(row))
                        {
                            commandItemBottom = row;
                            break;
                        }
                    }
                }
                return commandItemBottom;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has multi column headers.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has multi column headers; otherwise, <c>false</c>.
        /// </value>
        public bool HasMultiColumnHeaders
        {
            get { return hasMultiColumnHeaders; }
        }

        public bool isMultiHeadersAreImplemented
        {
            get
            {
              // Any non-null client value counts as implemented, even false, so this tells whether
              // the property exists, not whether multi-headers are on.
              var hasMultiHeaders = CallMethod<object>("_hasMultiHeaders");

              if (hasMultiHeaders == null)
              {
                return false;
              }

              return true;
            }
        }


        /// <summary>
        /// When implemented by the deriving control class, every time a
        /// control is assigned an Element instance, this method will be
        /// invoked to initialize the object.
        /// <remarks>
        /// Every public WebAii WebControl, must override this method to provide
        /// the initialization logic needed every time an Element is assigned
        /// to this object.
        /// </remarks>
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    // *** WebAii:  After you assign / initialize an Element for a given Control
                    // you need to make sure to initialze all public properties here in this method...
                    groupHeaders = null;
                    // These cached lists and command rows are reset when a new element is assigned.
                    selectedItems = null;
                    dataItems = null;
                    selectedCells = null;
                    editedItems = null;
                    editedIndexes = null;
                    commandItemTop = null;
                    commandItemBottom = null;
                    // Everything before the first "_ctl00" in the table id is the grid id;
                    // CommandItemAction matches button and anchor ids against it as a prefix. If
                    // the table id has no "_ctl00", IndexOf returns -1, Substring throws, and the
                    // catch reports the failure and rethrows.
                    gridId = ID.Substring(0, ID.IndexOf("_ctl00", StringComparison.Ordinal));
                    // Read once per element assignment and cached; HasMultiColumnHeaders returns
                    // this value, while isMultiHeadersAreImplemented queries the client each time.
                    hasMultiColumnHeaders = CallMethod<bool>("_hasMultiHeaders");
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        #region Methods

        /// <summary>
        /// Finds the data items.
        /// </summary>
        /// <param name="predicate">The predicate.</param>
        /// <returns></returns>
        public IList<GridDataItem> FindItems(Predicate<GridDataItem> predicate)
        {
            // The client's get_dataItems() is called before searching the DOM, probably so the
            // client creates its data item objects first.
            InitializeDataItems();
            return new List<GridDataItem>(Find.AllByCustom<GridDataItem>(predicate));
        }

        /// <summary>
        /// Find the data cells
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IList<GridDataCell> FindCells(Predicate<GridDataCell> predicate)
        {
            return new List<GridDataCell>(Find.AllByCustom<GridDataCell>(predicate));
        }

        /// <summary>
        /// Selects the items with the specified indexes.
        /// </summary>
        /// <param name="itemIndexes">The item index.</param>
        public void SelectItems(params int[] itemIndexes)
        {
            foreach (int itemIndex in itemIndexes)
            {
                // The script is run against this table's client object; the index is quoted and
                // used as a key into get_dataItems(). Indexes are processed in the order given,
                // and an empty array does nothing.
                string scriptString = string.Format("selectItem($find(\"{0}\").get_dataItems()[\"{1}\"].get_element())", ID, itemIndex);
                CallMethod<string>(scriptString);
            }
            
        }
        
        /// <summary>
        /// Selects the item
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        public void SelectItem(int itemIndex)
        {
            // The index refers to the visible DataItems list.
            DataItems[itemIndex].Click();
            Refresh();
        }

        /// <summary>
        /// Drag the rows to select them.
        /// </summary>
        /// <param name="startIndex">Start index of the row to be selected.</param>
        /// <param name="endIndex">End index of the row to be selected.</param>
        public void DragToSelect(int startIndex, int endIndex)
        {
          // Both indexes refer to the visible DataItems list and must be in range; with equal
          // indexes the row is dragged onto itself.
          DataItems[startIndex].DragTo(DataItems[endIndex]);
          Refresh();
        }

        /// <summary>
        /// Drag and drop grid row to a specific target.
        /// </summary>
        /// <param name="draggedItemIndex">Dragged item index.</param>
        /// <param name="targetItemIndex">Target item index</param>
        public void DragDrop(int draggedItemIndex, int targetItemIndex)
        {
          DataItems[draggedItemIndex].DragTo(DataItems[targetItemIndex]);
        }



        /// <summary>
        /// Performs a JavaScript call to cancel all boundcolumn changes.
        /// </summary>
        private void CancelAll()
        {
            CallMethod<string>("cancelAll()");
        }

        /// <summary>
        /// Performs a JavaScript call to cancel insert.
        /// </summary>
        private void CancelInsert()
        {
            CallMethod<string>("cancelInsert()");
        }

        /// <summary>
        /// Performs a JavaScript call to clear the selected items.
        /// </summary>
        private void ClearSelectedItems()
        {
            CallMethod<string>("clearSelectedItems()");
        }

        /// <summary>
        /// Performs a JavaScript call to delete selected items.
        /// </summary>
        private void DeleteSelectedItems()
        {
            CallMethod<string>("deleteSelectedItems()");
            Refresh();
        }

        /// <summary>
        /// Performs a JavaScript call to edit all items.
        /// </summary>
        private void EditAllItems()
        {
            CallMethod<string>("editAllItems()");
        }

        /// <summary>
        /// Performs a JavaScript call to edit selected items.
        /// </summary>
        private void EditSelectedItems()
        {
            CallMethod<string>("editSelectedItems()");
        }

        /// <summary>
        /// Performs a JavaScript call to hide filter item.
        /// </summary>
        private void HideFilterItem()
        {
            CallMethod<string>("hideFilterItem()");
        }

        /// <summary>
        /// Performs a JavaScript call to insert an item.
        /// </summary>
        private void InsertItem()
        {
            CallMethod<string>("insertItem()");
        }

        /// <summary>
        /// Performs a JavaScript call to select all items.
        /// </summary>
        private void SelectAllItems()
        {
            CallMethod<string>("selectAllItems()");
            Refresh();
        }

        /// <summary>
        /// Performs a JavaScript call to show filter items.
        /// </summary>
        private void ShowFilterItem()
        {
            CallMethod<string>("showFilterItem()");
        }

        /// <summary>
        /// Performs a JavaScript call to show insert item.
        /// </summary>
        private void ShowInsertItem()
        {
            CallMethod<string>("showInsertItem()");
        }

        /// <summary>
        /// Performs a JavaScript call to update edited items.
        /// </summary>
        private void UpdateEditedItems()
        {
            CallMethod<string>("updateEditedItems()");
        }


        /// <summary>
        /// Scrolls up the interactive wheel button.
        /// </summary>
        public void ScrollUp()
        {
            // 500 is the default wheel delta when none is given.
            ScrollUp(500);
        }

        /// <summary>
        /// Scrolls up the grid by specified delta. Useful when grid is page size themed.
        /// </summary>
        /// <param name="delta">The delta.</param>
        public void ScrollUp(int delta)
        {
            // The grid is clicked first to give it focus, so the wheel turn scrolls the grid
            // rather than something else on the page.
            MouseClick();
            OwnerBrowser.Manager.Desktop.Mouse.TurnWheel(delta,
                                                     MouseWheelTurnDirection.Up);
        }
        
        /// <summary>
        /// Scrolls down the interactive wheel button.
        /// </summary>
        public void ScrollDown()
        {
            ScrollDown(500);
        }

        /// <summary>
        /// Scrolls the grid by delta. Useful when grid is page size themed.
        /// </summary>
        /// <param name="delta"></param>
        public void ScrollDown(int delta)
        {
            MouseClick();
            OwnerBrowser.Manager.Desktop.Mouse.TurnWheel(delta,
                                                     MouseWheelTurnDirection.Down);
        }
      
        /// <summary>
        /// Clicks the specific commmand item button.
        /// </summary>
        /// <param name="commandItemType">The type of the button.</param>
        /// <param name="location">The location of the command item.</param>
        public void CommandItemAction(GridCommandItemType commandItemType, GridCommandItemLocation location)
        {
            // itemId is matched as the suffix of a button id. For the cases that click a button
            // found by its CSS class, execution still continues into the command-row search below;
            // Prev, Next and the mobile save and cancel cases return after their click.
            var itemId = string.Empty;
            var isExport = false;
            switch (commandItemType)
            {
                case GridCommandItemType.AddNew:
                    // Lightweight and Mobile render modes use different button ids from the
                    // classic rendering.
                    if (this.Parent<RadGrid>().RenderMode == RenderMode.Lightweight ||
                        this.Parent<RadGrid>().RenderMode == RenderMode.Mobile)
                    {
                        itemId = "AddNewRecordButton";
                    }
                    else
                    {
                        itemId = "InitInsertButton";
                    }
                    // Refresh is called before the click, only for AddNew and SaveChanges, so the
                    // command row is read from current markup.
                    Refresh();
                    break;
                case GridCommandItemType.SaveChanges:
                    if (this.Parent<RadGrid>().RenderMode == RenderMode.Lightweight ||
                        this.Parent<RadGrid>().RenderMode == RenderMode.Mobile)
                    {
                        itemId = "SaveChangesIcon";
                    }
                    else
                    {
                        itemId = "SaveChangesButton";
                    }
                    Refresh();
                    break;
                case GridCommandItemType.CancelChanges:
                    if (this.Parent<RadGrid>().RenderMode == RenderMode.Lightweight ||
                        this.Parent<RadGrid>().RenderMode == RenderMode.Mobile)
                    {
                        itemId = "CancelChangesIcon";
                    }
                    else
                    {
                        itemId = "CancelChangesButton";
                    }
                    break;
                case GridCommandItemType.Refresh:
                    itemId = "RebindGridButton";
                    break;
                case GridCommandItemType.ExportCsv:
                    itemId = "ExportToCsvButton";
                    isExport = true;
                    break;
                case GridCommandItemType.ExportExcel:
                    itemId = "ExportToExcelButton";
                    isExport = true;
                    break;
                case GridCommandItemType.ExportPdf:
                    itemId = "ExportToPdfButton";
                    isExport = true;
                    break;
                case GridCommandItemType.ExportWord:
                    itemId = "ExportToWordButton";
                    isExport = true;
                    break;
                case GridCommandItemType.OpenColumnsDisplayMenu:
                    {
                        itemId = "rgMenu";
                        // These class-based lookups search the whole table, not one command row,
                        // so the first matching button anywhere in it is clicked.
                        var columnMenuBtn = Find.ByCustom(delegate(Element button)
                                                              {
                                                                  return button.CssClassAttributeValue.Contains(
                                                                      "rgMenu");
                                                              }).As<HtmlButton>();
                        columnMenuBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.AddNewMobile:
                    {
                        itemId = "rgAdd";
                        var addNewMobileBtn = Find.ByCustom(delegate(Element button)
                                                                {
                                                                    return button.CssClassAttributeValue.Contains(
                                                                        "rgAdd");
                                                                }).As<HtmlButton>();
                        addNewMobileBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.Prev:
                    {
                        var prevBtn = Find.ByCustom(delegate(Element button)
                                                        {
                                                            return button.CssClassAttributeValue.Contains(
                                                                "rgPrev");
                                                        }).As<HtmlButton>();
                        prevBtn.MouseClick();
                        return;
                    }
                case GridCommandItemType.Next:
                    {
                        var nextBtn = Find.ByCustom(delegate(Element button)
                                                        {
                                                            return button.CssClassAttributeValue.Contains(
                                                                "rgNext");
                                                        }).As<HtmlButton>();
                        nextBtn.MouseClick();
                        return;
                    }
                case GridCommandItemType.SaveChangesMobile:
                    {
                        var saveChangesMobileBtn = Find.ByCustom(delegate(Element button)
                                                                     {
                                                                         return button.CssClassAttributeValue.Contains(
                                                                             "rgSave");
                                                                     }).As<HtmlButton>();
                        saveChangesMobileBtn.MouseClick();
                        return;
                    }
                case GridCommandItemType.CancelChangesMobile:
                    {
                        var cancelChangesMobileBtn = Find.ByCustom(delegate(Element button)
                                                                       {
                                                                           return button.CssClassAttributeValue.Contains
                                                                               ("rgCancel");
                                                                       }).As<HtmlButton>();
                        cancelChangesMobileBtn.MouseClick();

                        return;
                    }
                case GridCommandItemType.ExportMobile:
                    {
                        itemId = "rgExport";
                        var exportMobileBtn = Find.ByCustom(delegate(Element button)
                                                                {
                                                                    return button.CssClassAttributeValue.Contains(
                                                                        "rgExport");
                                                                }).As<HtmlButton>();
                        exportMobileBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.ExportExcelLite:
                    {
                        itemId = "rgExpXLS";
                        var exportExcelLiteBtn = Find.ByCustom(delegate(Element button)
                                                                   {
                                                                       return button.CssClassAttributeValue.Contains(
                                                                           "rgExpXLS");
                                                                   }).As<HtmlButton>();
                        exportExcelLiteBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.ExportPDFLite:
                    {
                        itemId = "rgExpPDF";
                        var exportPDFLiteBtn = Find.ByCustom(delegate(Element button)
                                                                 {
                                                                     return button.CssClassAttributeValue.Contains(
                                                                         "rgExpPDF");
                                                                 }).As<HtmlButton>();
                        exportPDFLiteBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.ExportWordLite:
                    {
                        itemId = "rgExpDOC";
                        var exportWordLiteBtn = Find.ByCustom(delegate(Element button)
                                                                  {
                                                                      return button.CssClassAttributeValue.Contains(
                                                                          "rgExpDOC");
                                                                  }).As<HtmlButton>();
                        exportWordLiteBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.ExportCSVLite:
                    {
                        itemId = "rgExpCSV";
                        var exportCSVLiteBtn = Find.ByCustom(delegate(Element button)
                                                                 {
                                                                     return button.CssClassAttributeValue.Contains(
                                                                         "rgExpCSV");
                                                                 }).As<HtmlButton>();
                        exportCSVLiteBtn.MouseClick();
                        break;
                    }
                case GridCommandItemType.Print:
                    {
                        itemId = "rgPrint";
                        var printBtn = Find.ByCustom(delegate(Element button)
                                                         {
                                                             return button.CssClassAttributeValue.Contains(
                                                                 "rgPrint");
                                                         }).As<HtmlButton>();
                        printBtn.MouseClick();
                        break;
                    }
            }

            // Throws when the requested location has no command row, even if a button was already
            // clicked by class above.
            var commandItem = location == GridCommandItemLocation.Top ? CommandItemTop : CommandItemBottom;
            if (commandItem == null)
            {
                throw new InvalidOperationException(string.Format("Command item on {0} of the table is not available!", location));
            }
            // The left-side buttons are anchors inside the first nested table of the first cell.
            // The right side is the row's first child treated as a cell.
            var leftCommandItems = commandItem.Cells[0].Find.ByTagIndex<HtmlTable>("table", 0);
            var rightCommandItems = commandItem.ChildNodes[0].As<HtmlTableCell>();
            if (!isExport)
            {
                if (leftCommandItems != null)
                {
                    foreach (var cell in leftCommandItems.BodyRows[0].Cells)
                    {
                        foreach (var anchor in cell.Find.AllByTagName<HtmlAnchor>("a"))
                        {
                            var anchorId = anchor.BaseElement.IdAttributeValue;
                            // The match needs both the grid-id prefix and the itemId suffix. The
                            // break only leaves the inner loop, so one matching anchor per cell
                            // can be clicked.
                            if (anchorId.StartsWith(gridId, StringComparison.CurrentCulture) &&
                                anchorId.EndsWith(itemId, StringComparison.CurrentCulture))
                            {
                                anchor.Click();
                                break;
                            }
                        }
                    }
                }
                if (rightCommandItems != null)
                {
                    foreach (var div in rightCommandItems.Find.AllByTagName<HtmlDiv>("div"))
                    {
                        foreach (var button in div.Find.AllByTagName<HtmlButton>("button"))
                        {
                            var buttonId = button.BaseElement.IdAttributeValue;
                            if (buttonId.StartsWith(gridId, StringComparison.CurrentCulture) &&
                                buttonId.EndsWith(itemId, StringComparison.CurrentCulture))
                            {
                                button.MouseClick();
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Export buttons are found by an id ending in itemId ("~" means contains), on the
                // right in Lightweight and Mobile modes and on the left otherwise.
                if (this.Parent<RadGrid>().RenderMode == RenderMode.Lightweight ||
                    this.Parent<RadGrid>().RenderMode == RenderMode.Mobile)
                {
                    rightCommandItems.Find.ById<HtmlButton>("~" + itemId).MouseClick();
                }
                else
                {
                    leftCommandItems.Find.ById<HtmlInputControl>("~" + itemId).Click();
                }
            }
        }

        #endregion
        
        #region Private Methods

        private static bool IsGridCommandItem(HtmlTableRow row)
        {
            // Exact, case-sensitive class match; a row that has any additional class is not
            // treated as a command row.
            return row.CssClass.Equals("rgCommandRow");
        }

        private void InitializeDataItems()
        {
            CallMethod("get_dataItems()");
        }
        private void InitializeGridTableLocator()
        {
            gridTableLocator = new HtmlFindExpression(
                "class=~Table",
                "id=!_Header",
                "id=!_Pager",
                "id=!_TopPager",
                "tagname=table"
                );

        }

        #endregion
    }
}
