/*
 * Wraps the master table of a grid with scrolling enabled and drives it from tests. It also
 * exposes script-side commands through CallMethod. AssignElement is the setup step: it clears the
 * cached command rows, derives gridId from the element ID, and reads whether multi-column headers
 * exist. CommandItemAction depends on gridId and on the lazily cached top or bottom command row.
 * It first performs any direct button click for the chosen command. It then finds the command row
 * and either clicks the anchor whose id fits gridId and the command name, or, for exports, clicks
 * an input control whose id contains the command name. Scrolling clicks the table and then turns
 * the mouse wheel.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.TestTemplates;

namespace Telerik.WebAii.Controls.Html
{
    public class GridTableViewScrollingEnabled : HtmlTable
    {
        /// <summary>
        /// Cached state: gridId and hasMultiColumnHeaders are filled in by AssignElement, and the
        /// two command rows are found lazily and reset to null on each successful binding.
        /// </summary>
        private HtmlFindExpression gridTableLocator;
        private string gridId;
        private HtmlTableRow commandItemTop;
        private HtmlTableRow commandItemBottom;
        private bool hasMultiColumnHeaders;

        public GridTableViewScrollingEnabled() { InitializeGridTableLocator(); }

        public GridTableViewScrollingEnabled(Element element) : base(element) { InitializeGridTableLocator(); }

        public override IFindExpression LocatorExpression
        {
            get { return this.gridTableLocator; }
        }

        /// <summary>
        /// Walks up to the enclosing RadGrid and asks the script for its master table view. For a
        /// grid ID "RadGrid1" this gives $find('RadGrid1').get_masterTableView().
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                var grid = this.Parent<RadGrid>();
                return string.Format("$find('{0}').get_masterTableView()", grid.ID);
            }
        }

        /// <summary>
        /// Scans HeadRows once for the first row whose class is exactly "rgCommandRow" and caches
        /// it. If no such row exists, the field stays null and the scan repeats on the next read.
        /// </summary>
        private HtmlTableRow CommandItemTop
        {
            get
            {
                if (commandItemTop == null)
                {
                    foreach (HtmlTableRow row in HeadRows)
                    {
                        if (IsGridCommandItem(row))
                        {
                            commandItemTop = row;
                            break;
                        }
                    }
                }
                return commandItemTop;
            }
        }

        /// <summary>
        /// Same lazy scan as CommandItemTop, but over BodyRows, for a command row placed at the
        /// bottom of the table.
        /// </summary>
        private HtmlTableRow CommandItemBottom
        {
            get
            {
                if (commandItemBottom == null)
                {
                    foreach (HtmlTableRow row in BodyRows)
                    {
                        if (IsGridCommandItem(row))
                        {
                            commandItemBottom = row;
                            break;
                        }
                    }
                }
                return commandItemBottom;
            }
        }

        public bool HasMultiColumnHeaders
        {
            get { return this.hasMultiColumnHeaders; }
        }

        /// <summary>
        /// True whenever the script call returns any non-null value, so a returned false still
        /// counts as true here. HasMultiColumnHeaders, by contrast, holds the boolean read in
        /// AssignElement.
        /// </summary>
        public bool isMultiHeadersAreImplemented
        {
            get
            {
                if (this.CallMethod<object>("_hasMultiHeaders") == null)
                {
                    return false;
                }
                return true;
            }
        }

        #region ServerSide

        /// <summary>
        /// State is reset only when ValidateControl succeeds. Any exception, including one from the
        /// ID parsing below, is reported through AssignFailed and then rethrown.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    commandItemTop = null;
                    commandItemBottom = null;
                    // Keeps the part of the ID before the first "_ctl00"; for "RadGrid1_ctl00"
                    // gridId becomes "RadGrid1". If the ID lacks "_ctl00", IndexOf returns -1,
                    // Substring throws ArgumentOutOfRangeException, and the catch block below
                    // handles it.
                    gridId = ID.Substring(0, ID.IndexOf("_ctl00", StringComparison.Ordinal));
                    hasMultiColumnHeaders = this.CallMethod<bool>("_hasMultiHeaders");
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region ClientSide

        /// <summary>
        /// The wrappers in this region each run one script method through CallMethod and ignore the
        /// returned string.
        /// </summary>
        private void CancelAll()
        {
            this.CallMethod<string>("cancelAll()");
        }

        private void CancelInsert()
        {
            this.CallMethod<string>("cancelInsert()");
        }

        /// <summary>
        /// Refresh follows the script call here and in SelectAllItems, so the wrapper re-reads the
        /// element after rows are deleted or selected.
        /// </summary>
        private void DeleteSelectedItems()
        {
            this.CallMethod<string>("deleteSelectedItems()");
            Refresh();
        }

        private void EditAllItems()
        {
            this.CallMethod<string>("editAllItems()");
        }

        private void EditSelectedItems()
        {
            this.CallMethod<string>("editSelectedItems()");
        }

        private void HideFilterItem()
        {
            this.CallMethod<string>("hideFilterItem()");
        }

        private void InsertItem()
        {
            this.CallMethod<string>("insertItem()");
        }

        private void SelectAllItems()
        {
            this.CallMethod<string>("selectAllItems()");
            Refresh();
        }

        private void ShowFilterItem()
        {
            this.CallMethod<string>("showFilterItem()");
        }

        private void ShowInsertItem()
        {
            this.CallMethod<string>("showInsertItem()");
        }

        private void UpdateEditedItems()
        {
            this.CallMethod<string>("updateEditedItems()");
        }

        #endregion

        #region Other Methods
        public void ScrollUp() { ScrollUp(500); }
        /// <summary>
        /// The click comes first so the desktop mouse sits over this table when the wheel turns. A
        /// Forward turn scrolls up; the parameterless overload uses a delta of 500.
        /// </summary>
        public void ScrollUp(int delta)
        {
            MouseClick();
            OwnerBrowser.Manager.Desktop.Mouse.TurnWheel(delta, MouseWheelTurnDirection.Forward);
        }

        public void ScrollDown() { ScrollDown(500); }
        public void ScrollDown(int delta)
        {
            MouseClick();
            OwnerBrowser.Manager.Desktop.Mouse.TurnWheel(delta, MouseWheelTurnDirection.Backward);
        }

        /// <summary>
        /// Runs in two phases. The switch sets commandName and, for several commands, clicks a
        /// button at once. Every command then goes on to the command row lookup, so a missing row
        /// at the chosen location throws even after a direct click has already happened.
        /// </summary>
        public void CommandItemAction(GridCommandItemType commandItemType, GridCommandItemLocation location)
        {
            // Set by each command case below and matched against the end of link ids later.
            string commandName = string.Empty;
            bool uploadFile = false;
            switch (commandItemType)
            {
                case GridCommandItemType.AddNew:
                    commandName = "InitInsertButton";
                    // Refresh here re-reads the table before the command row lookup below.
                    Refresh();
                    break;
                case GridCommandItemType.SaveChanges:
                    {
                        commandName = "SaveChangesButton";
                        // Both desktop save and cancel match the class exactly, such as
                        // "class=rgSave", and click through CommonHelper.GetControl rather than a
                        // typed find.
                        Element btn = Find.ByExpression(new HtmlFindExpression("class=rgSave"));
                        CommonHelper.GetControl(btn).Click();
                        break;
                    }
                case GridCommandItemType.CancelChanges:
                    {
                        commandName = "CancelChangesButton";
                        Element btn = Find.ByExpression(new HtmlFindExpression("class=rgCancel"));
                        CommonHelper.GetControl(btn).Click();
                        break;
                    }
                case GridCommandItemType.Refresh:
                    commandName = "RebindGridButton";
                    break;
                case GridCommandItemType.ExportCsv:
                    commandName = "ExportToCsvButton";
                    uploadFile = true;
                    break;
                case GridCommandItemType.ExportExcel:
                    commandName = "ExportToExcelButton";
                    uploadFile = true;
                    break;
                case GridCommandItemType.ExportPdf:
                    commandName = "ExportToPdfButton";
                    uploadFile = true;
                    break;
                case GridCommandItemType.ExportWord:
                    commandName = "ExportToWordButton";
                    uploadFile = true;
                    break;
                case GridCommandItemType.OpenColumnsDisplayMenu:
                    commandName = "rgMenu";
                    // Uses Equals, not Contains, so only a button whose entire class text is
                    // "rgMenu" is clicked. The export button for mobile follows the same rule.
                    var ColumnsButton = Find.ByCustom(new Predicate<Element>(delegate (Element button) { return (button.CssClassAttributeValue.Equals("rgMenu")); })).As<HtmlButton>();
                    ColumnsButton.MouseClick();
                    break;
                case GridCommandItemType.AddNewMobile:
                    commandName = "rgAdd";
                    var AddNewButton = Find.ByCustom(new Predicate<Element>(delegate(Element button) { return (button.CssClassAttributeValue.Equals("rgAdd")); })).As<HtmlButton>();
                    AddNewButton.MouseClick();
                    break;
                case GridCommandItemType.Prev:
                    commandName = "rgPrev";
                    // Prev, Next and the mobile save and cancel buttons use Contains, so classes
                    // with extra tokens still match.
                    var PrevButton = Find.ByCustom(new Predicate<Element>(delegate(Element button) { return (button.CssClassAttributeValue.Contains("rgPrev")  ); })).As<HtmlButton>();
                    PrevButton.MouseClick();
                    break;
                case GridCommandItemType.Next:
                    commandName = "rgNext";
                    var NextButton = Find.ByCustom(new Predicate<Element>(delegate(Element button) { return (button.CssClassAttributeValue.Contains("rgNext")); })).As<HtmlButton>();
                    NextButton.MouseClick();
                    break;
                case GridCommandItemType.SaveChangesMobile:
                    commandName = "rgSave";
                    var DoneButton = Find.ByCustom(new Predicate<Element>(delegate(Element button) { return (button.CssClassAttributeValue.Contains("rgSave")); })).As<HtmlButton>();
                    DoneButton.MouseClick();
                    break;
                case GridCommandItemType.CancelChangesMobile:
                    commandName = "rgCancel";
                    var CancelButton = Find.ByCustom(new Predicate<Element>(delegate(Element button) { return (button.CssClassAttributeValue.Contains("rgCancel")); })).As<HtmlButton>();
                    CancelButton.MouseClick();
                    break;
                case GridCommandItemType.ExportMobile:
                    commandName = "rgExport";
                    var ExportButton = Find.ByCustom(new Predicate<Element>(delegate (Element button) { return (button.CssClassAttributeValue.Equals("rgExport")); })).As<HtmlButton>();
                    ExportButton.MouseClick();
                    break;
            }

            // Selects the cached top or bottom command row, which is filled on first read from
            // head or body rows.
            var commandItemRow = location == GridCommandItemLocation.Top ? CommandItemTop : CommandItemBottom;
            if (commandItemRow == null)
            {
                throw new InvalidOperationException(
                    string.Format("Command item on {0} of the table is not available!", location.ToString()));
            }

            // Takes the first table nested inside the first cell of the command row.
            var commandTable = commandItemRow.Cells[0].Find.ByTagIndex<HtmlTable>("table", 0);

            if (!uploadFile)
            {
                if (commandTable != null)
                {
                    // Checks the first anchor of each cell in the first body row. The click
                    // requires the id to start with gridId and end with commandName. For example,
                    // "RadGrid1_ctl00_RebindGridButton" matches gridId "RadGrid1" and commandName
                    // "RebindGridButton". Only the first match is clicked.
                    foreach (HtmlTableCell cell in commandTable.BodyRows[0].Cells)
                    {
                        var link = cell.Find.ByTagIndex<HtmlAnchor>("a", 0);
                        var id = link.BaseElement.IdAttributeValue;
                        if (id.StartsWith(gridId, StringComparison.CurrentCulture) && id.EndsWith(commandName, StringComparison.CurrentCulture))
                        {
                            link.Click();
                            break;
                        }
                    }
                }
            }

            else
            {
                // Export commands skip the anchor scan. The "~" prefix makes this a partial id
                // match on an input control inside the command table, so for ExportCsv any input
                // id containing "ExportToCsvButton" qualifies.
                var command = commandTable.Find.ById<HtmlInputControl>("~" + commandName);
                command.Click();
            }
        }

        private static bool IsGridCommandItem(HtmlTableRow row)
        {
            // Exact equality, so a command row whose class has extra tokens is not recognized.
            return row.CssClass.Equals("rgCommandRow");
        }

        private void InitializeDataItems()
        {
            // Runs get_dataItems() through CallMethod and discards whatever it returns.
            this.CallMethod("get_dataItems()");
        }

        private void InitializeGridTableLocator()
        {
            // Requires a class containing "Table" and a table tag, and rejects any element whose
            // id contains "_Header".
            this.gridTableLocator = new HtmlFindExpression("class=~Table", "id=!_Header", "tagname=table");
        }
        #endregion
    }
}
