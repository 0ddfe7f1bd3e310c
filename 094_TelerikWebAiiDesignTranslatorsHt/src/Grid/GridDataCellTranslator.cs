/*
 * Turns clicks, checks and mouse-ups on a cell of a Telerik grid data row into recorded grid
 * actions. TranslateCommand looks at the captured command and the element that was hit. It then
 * climbs from the located cell to its GridDataItem, GridTableView or RadGrid and picks one
 * descriptor: row or cell selection, expand/collapse, inline edit-form buttons, edit/delete,
 * checkbox selection, drag-drop of selected rows, or drag-to-select. The drag branches call
 * TableBodyContainsDropPoint to find the row under the drop point, and the reorder branch then
 * calls UpperPartOfRow to choose before or after that row. Locators builds its find expressions
 * once and caches them.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.Common.Win32;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;
    using CommandCategoryType = ArtOfTest.Common.Design.CommandCategoryType;

    /// <summary>
    /// Translator for the GridDataCell.
    /// </summary>
    public class GridDataCellTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Cache for Locators; it stays null until the first read and is then reused on every later
        /// read.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the RadControls Locators used to locate the element
        /// at run time
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // One expression per row class, so a cell matches in plain rows, alternating
                    // rows and rows in inline edit mode alike.
                    this.findExpressions = new[]
                                           {
                                               GetFindParamByRowClass("rgRow"),
                                               GetFindParamByRowClass("rgAltRow"),
                                               GetFindParamByRowClass("rgEditRow")
                                           };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Parent locator types
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // A cell is located inside a data row, so the data item translator is the parent
                // locator.
                return new[] { typeof(GridDataItemTranslator) };
            }
        }

        /// <summary>
        /// Returns the control type the Control Locator this
        /// translator is tight to.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(GridDataCell); }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Install translation actions in case the captured
        /// command does not need translation.
        /// </summary>
        /// <param name="translatorLocatorElement">The expanded locator element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The out descriptor</param>
        /// <returns>True or false based upon if the translation is done or not</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The descriptor stays null on every path that returns false.
            recordedDescriptor = null;
            Element element = (Element)command.Element;
            string id = element.IdAttributeValue;
            ElementType elementType = element.ElementType;

            if (command.CommandType.CommandCategoryType == CommandCategoryType.BrowserCommand
                && command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The located cell's parent is the row; it is viewed as a GridDataItem so its ID,
                // index, selection and owner table view can be read.
                GridDataItem di = translatorLocatorElement.Parent.As<GridDataItem>();
                string itemIdNoIndex = di.ID;
                // itemId is the part of the row ID before the first '_', used below as a prefix
                // test for button ids. An ID such as "Grid1_ctl00__0" gives len 5 and itemId
                // "Grid1". An ID with no '_' makes IndexOf return -1, and Substring then throws.
                int len = itemIdNoIndex.IndexOf('_');
                string itemId = itemIdNoIndex.Substring(0, len);

                ////cell selection
                if (element.ElementType == ElementType.Anchor)
                {
                    GridTableView ownerTableView = di.Parent<GridTableView>();

                    // Row selection is tried first: an anchor click in a row that is not yet
                    // selected, in a view that allows row selection, records selecting that item.
                    if (ownerTableView.AllowRowSelection && !di.Selected)
                    {
                        recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, di.ItemIndex, ownerTableView.Name);
                        return true;
                    }

                    // Cell selection is tried only when row selection did not apply; it needs
                    // AllowCellSelection on the owning RadGrid and a cell that is not already
                    // selected.
                    if (ownerTableView.Parent<RadGrid>().AllowCellSelection && translatorLocatorElement.As<GridDataCell>() != null && !translatorLocatorElement.As<GridDataCell>().Selected)
                    {
                        GridDataCell dataCell = translatorLocatorElement.As<GridDataCell>();
                        recordedDescriptor = new SelectingCellsAction(translatorLocatorElement, dataCell.ParentItemIndex, dataCell.CellIndex, ownerTableView.Name, GridCellSelectionType.Single);
                        return true;
                    }

                    // An anchor click that selects nothing ends here, so anchors never reach the
                    // expand, edit-form or edit/delete checks below.
                    return false;
                }

                int itemIndex = di.ItemIndex;

                ExpandCollapseActionType actionType;
                // The order of checks is expand/collapse, then edit-form buttons, then edit/delete
                // buttons matched by id; the first match wins.
                if (IsExpandCollapseButton(element, translatorLocatorElement, out actionType))
                {
                    recordedDescriptor = new ItemExpandCollapseAction(translatorLocatorElement, itemIndex, actionType);
                    return true;
                }

                GridEditFormActionType editActionType;
                // Update, cancel and insert buttons clicked inside a data row are recorded in
                // InLine mode, with the row's item index and its table view's name.
                if (GridEditFormTranslator.ValidateEditFormAction(element, out editActionType))
                {
                    string tableViewName = di.Parent<GridTableView>().Name;

                    recordedDescriptor =
                        new EditFormAction(
                            translatorLocatorElement,
                            GridEditModeType.InLine,
                            editActionType,
                            itemIndex,
                            tableViewName);
                    return true;
                }

                // Only controls whose id begins with the row ID's prefix are treated as row
                // command buttons.
                if (id.StartsWith(itemId, StringComparison.Ordinal) &&
                    (elementType == ElementType.Anchor || elementType == ElementType.Input))
                {
                    string tableViewName = di.Parent<GridTableView>().Name;

                    if (id.EndsWith("EditButton", StringComparison.Ordinal))
                    {
                        recordedDescriptor = new ItemEditDeleteAction(translatorLocatorElement, GridEditDeleteActionType.Edit, itemIndex, tableViewName);
                        return true;
                    }

                    // Two delete suffixes are accepted; any other prefixed control is not
                    // translated.
                    if (id.EndsWith("_AutoGeneratedDeleteButton", StringComparison.Ordinal) ||
                        id.EndsWith("_gbcDeleteColumn", StringComparison.Ordinal))
                    {
                        recordedDescriptor = new ItemEditDeleteAction(translatorLocatorElement, GridEditDeleteActionType.Delete, itemIndex, tableViewName);
                        return true;
                    }

                    return false;
                }
            }
            else
            {
                ////click on a checkbox to select an item
                if (command.BrowserCommandType == BrowserCommandType.Check && id.Contains("SelectCheckBox"))
                {
                    // A checkbox whose id contains "SelectCheckBox" records item selection with
                    // the box's Checked value, so both checking and unchecking are captured.
                    GridDataItem item = translatorLocatorElement.Parent.As<GridDataItem>();
                    HtmlInputCheckBox checkBox = element.As<HtmlInputCheckBox>();
                    string tableViewName = item.Parent<GridTableView>().Name;

                    recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, checkBox.Checked, item.ItemIndex, tableViewName);
                    return true;
                }

                // A left mouse-up ends a drag; the row that owns the located cell is where the
                // drag started.
                if (command.DesktopCommandType == DesktopCommandType.LeftMouseUp)
                {
                    // drag and drop to select multiple items
                    GridDataItem item = translatorLocatorElement.Parent.As<GridDataItem>();
                    string itemId = item.ID;
                    int itemIndex = item.ItemIndex;

                    // If the starting row is already selected, the drag moves the selected rows;
                    // otherwise it may be a drag-to-select.
                    if (item.Selected == true)
                    {
                        // drag and drop
                        HtmlTable table = item.Parent<HtmlTable>();
                        // Every row in the table whose class matches rgSelectedRow is gathered so
                        // that all selected rows move together.
                        ReadOnlyCollection<HtmlTableRow> collRow = table.Find.AllByAttributes<HtmlTableRow>("class=~ rgSelectedRow");
                        int rowCount = collRow.Count;

                        // itemIndexes is a comma-separated list with no trailing comma: rows at
                        // indexes 2, 3 and 5 give "2,3,5". It stays empty if no selected row is
                        // found.
                        string itemIndexes = string.Empty;
                        for (int i = 0; i < rowCount; i++)
                        {
                            string rowIndex = GridDataItem.GetRowIndex(collRow[i].ID).ToString();

                            itemIndexes += i == rowCount - 1 ? rowIndex : rowIndex + ",";
                        }

                        HtmlTableRow dropRow;

                        // If the drop point is outside the table or hits no body row, nothing is
                        // recorded and the method returns false at the end.
                        if (TableBodyContainsDropPoint(table, command.Data as DragDropWindowData, out dropRow))
                        {
                            // Example: a drop row at index 4, top 100, height 30, dropped at y
                            // 120. Since 120 is not below 115, it is the lower half and the index
                            // becomes 5.
                            int dropRowIndex = GridDataItem.GetRowIndex(dropRow.ID);

                            // Dropping on the lower half of the target row raises the drop row index
                            // by one, so the drop means "after" rather than "before" that row.
                            if (!UpperPartOfRow(dropRow, command.Data as DragDropWindowData))
                            {
                                ++dropRowIndex;
                            }

                            ////If user drags nd drops the row to another part on the screen the devland doesn't recordit as expected and
                            ////this is completely unrelated to the tranlsator, so we have to find the table BaseElemet again
                            recordedDescriptor = new ItemDragDropAction(table.BaseElement, itemIndex, dropRowIndex, itemIndexes);
                            return true;
                        }
                    }
                    else if (item.CanSelect && item.Parent<RadGrid>().EnableDragToSelectRows)
                    {
                        // Drag-to-select needs a selectable row and EnableDragToSelectRows on the
                        // owning RadGrid.
                        HtmlTable table = item.Parent<HtmlTable>();
                        HtmlTableRow dropRow = null;
                        if (TableBodyContainsDropPoint(table, command.Data as DragDropWindowData, out dropRow))
                        {
                            // Here the drop row's index is read through GridDataItem.ItemIndex,
                            // while the reorder branch derives it from the row ID with
                            // GetRowIndex.
                            int dropRowIndex = dropRow.BaseElement.As<GridDataItem>().ItemIndex;

                            ////If user drags nd drops the row to another part on the screen the devland doesn't recordit as expected and
                            ////this is completely unrelated to the tranlsator, so we have to find the table BaseElemet again
                            recordedDescriptor = new DragToSelectAction(table.BaseElement, itemIndex, dropRowIndex);
                            return true;
                        }
                    }
                }
            }

            // Reached when no branch recognised the command.
            return false;
        }

        /// <summary>
        /// Gets verifications.
        /// </summary>
        /// <returns>
        /// Returns list of all verification offered for this element.
        /// </returns>
        public Type[] GetVerifications()
        {
            // Text equality, text comparison and state checks are offered for a data cell.
            return new[] { typeof(DataCellTextIsOrIsNotVerificationDescriptor), typeof(DataCellTextStringComparisonVerificationDescriptor), typeof(DataCellStateVerificationDescriptor) };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the RadControl/HtmlControl action types the ControlLocator can execute.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                // Action types this locator can run at playback.
                return new[] { typeof(DragToSelectAction), typeof(ItemDragDropAction), typeof(SelectingItemsAction), typeof(ItemEditDeleteAction), typeof(ItemExpandCollapseAction), typeof(SelectingCellsAction) };
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Only input elements qualify. An image input whose id ends in "_GECBtnExpandColumn"
        /// toggles based on the row's current state. A button or submit input qualifies when its
        /// class is exactly rgExpand or rgCollapse. On false, actionType is left as Collapse.
        /// </summary>
        private static bool IsExpandCollapseButton(Element element, Element translatorElement, out ExpandCollapseActionType actionType)
        {
            string elementClass = element.CssClassAttributeValue;

            actionType = ExpandCollapseActionType.Collapse;

            InputElementType inputType = element.InputElementType;

            if (element.ElementType != ElementType.Input)
            {
                return false;
            }

            if (inputType == InputElementType.Image && element.IdAttributeValue.EndsWith("_GECBtnExpandColumn", StringComparison.Ordinal))
            {
                // An expanded row records Collapse and a collapsed row records Expand, matching
                // what the click will do.
                actionType = translatorElement.As<HtmlTableCell>().Parent<GridDataItem>().Expanded ? ExpandCollapseActionType.Collapse : ExpandCollapseActionType.Expand;
                return true;
            }

            if (inputType == InputElementType.Button || inputType == InputElementType.Submit)
            {
                // The test uses exact equality, so a class attribute that holds further classes
                // beside rgExpand or rgCollapse does not match.
                if (elementClass.Equals("rgExpand") || elementClass.Equals("rgCollapse"))
                {
                    actionType = elementClass.Equals("rgExpand") ? ExpandCollapseActionType.Expand : ExpandCollapseActionType.Collapse;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a td expression that excludes resize and group columns and adds two hierarchy
        /// constraints. The first is a row one level up whose class matches rowClass and is neither
        /// Command nor Filter. The second is a tbody two levels up.
        /// </summary>
        private static HtmlFindExpression GetFindParamByRowClass(string rowClass)
        {
            HtmlFindExpression findClass = new HtmlFindExpression("class=!rgResizeCol", "class=!rgGroupCol", "tagname=td");

            HtmlFindExpression gridDataItem = new HtmlFindExpression("class=~" + rowClass, "class=!Command", "class=!Filter");
            HierarchyConstraint constraint1 = new HierarchyConstraint(gridDataItem, -1);
            findClass.AddHierarchyConstraint(constraint1);

            HtmlFindExpression tagName = new HtmlFindExpression("tagname=tbody");
            HierarchyConstraint constraint2 = new HierarchyConstraint(tagName, -2);
            findClass.AddHierarchyConstraint(constraint2);
            return findClass;
        }

        /// <summary>
        /// Check if user is trying to drag-n-drop row while we do have Drag-and-drop of rows built in.
        /// </summary>
        private static bool TableBodyContainsDropPoint(HtmlTable table, DragDropWindowData data, out HtmlTableRow targetRow)
        {
            Element body = table.Find.ByTagIndex("tbody", 0);
            // The bounds come from the whole table rectangle, made relative to the browser content
            // window so they share coordinates with the window drop point.
            Rectangle bounds = body.OwnerBrowser.ContentWindow.MakeRelative(table.GetRectangle());
            Point dropPoint = new Point(data.WindowDropPointX, data.WindowDropPointY);
            if (bounds.Contains(dropPoint))
            {
                Window contentWindow = table.OwnerBrowser.ContentWindow;
                // Body rows are scanned in order, and the first row whose bounds contain the point
                // is returned.
                foreach (HtmlTableRow row in table.BodyRows)
                {
                    Rectangle rowBounds = contentWindow.MakeRelative(row.GetRectangle());

                    if (rowBounds.Contains(dropPoint))
                    {
                        targetRow = row;
                        return true;
                    }
                }
            }

            // targetRow is null whenever the method returns false.
            targetRow = null;
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether [upper part of row].
        /// </summary>
        /// <value><c>true</c> if [upper part of row]; otherwise, <c>false</c>.</value>
        private static bool UpperPartOfRow(HtmlTableRow row, DragDropWindowData data)
        {
            Point dropPoint = new Point(data.WindowDropPointX, data.WindowDropPointY);
            // Row bounds are put in content-window coordinates so they can be compared with the
            // window drop point.
            Rectangle bounds = row.OwnerBrowser.ContentWindow.MakeRelative(row.GetRectangle());

            int height = bounds.Height;
            int rowTop = bounds.Top;

            // The halfway line uses integer division: a height of 31 gives 15, so with top 100 a
            // drop at y 114 is upper and one at y 115 is lower.
            if (dropPoint.Y < rowTop + (height / 2))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
