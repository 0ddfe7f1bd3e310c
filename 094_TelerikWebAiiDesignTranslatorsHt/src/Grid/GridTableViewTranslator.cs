/*
 * Locates the table of a RadGrid table view, whether master or detail, and records clicks on its
 * command-item buttons as CommandItemAction steps. It also lists the verification descriptors
 * offered for a table view. Locators builds its find expressions once and caches them, and
 * ParentLocators places this translator under GridTranslator. TranslateCommand takes the grid id
 * prefix from the locator element's id and passes it to IsGridCommandItemAnchorOrInput to classify
 * the clicked element. It then uses the enclosing row to decide whether the command item sits at
 * the top or the bottom. GridTableViewParent is a static helper that walks up from a sub-element
 * to its table view.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class GridTableViewTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cache of the three find expressions. It is null until Locators is first read and then
        /// reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // First form: a master table whose id contains neither _Pager nor _TopPager,
                    // tied by a hierarchy constraint to an element whose class contains "RadGrid
                    // RadGrid_", the same class text GridTranslator locates.
                    HtmlFindExpression constraint1 =
                        new HtmlFindExpression(
                            new string[]
                                {"class=~rgMasterTable", "id=!_Pager", "id=!_TopPager", "tagname=table"});

                    HtmlFindExpression topLevelConstraint =
                        new HtmlFindExpression(new string[] {"class=~RadGrid RadGrid_"});

                    constraint1.AddHierarchyConstraint(new HierarchyConstraint(topLevelConstraint, new int[] { -1 }));

                    // Second form: a master table tied to an element whose id contains _GridData,
                    // without the pager exclusions.
                    HtmlFindExpression constraint2 = new HtmlFindExpression(new string[] { "class=~rgMasterTable", "tagname=table" });

                    HtmlFindExpression toplevelConstraint2 = new HtmlFindExpression(new string[] { "id=~_GridData" });

                    constraint2.AddHierarchyConstraint(new HierarchyConstraint(toplevelConstraint2, new int[] { -1 }));


                    // Third form: detail tables match on class and tag alone, with no hierarchy
                    // constraint.
                    HtmlFindExpression constraint3 = new HtmlFindExpression(new string[] { "class=~rgDetailTable", "tagname=table" });

                    findExpressions = new HtmlFindExpression[] { constraint1, constraint2, constraint3 };
                }

                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(GridTranslator) }; }
        }

        public override Type ControlType
        {
            get { return typeof(GridTableView); }
        }

        #region Public Static Methods
        /// <summary>
        /// Returns the header's table itself when its class is exactly "rgDetailTable". Equals is
        /// used, so a class list with further names does not match. Otherwise it finds the
        /// enclosing RadGrid and looks up the view by id, so grid id "RadGrid1" gives
        /// "RadGrid1_ctl00".
        /// </summary>
        public static GridTableView GridTableViewParent(Element gridTableSubElement)
        {
            // first assume the parent of this gridTableHeader is the table that holds the header
            HtmlTable headerTable = CommonHelper.GetControl(gridTableSubElement).Parent<HtmlTable>();
            if ("rgDetailTable".Equals(headerTable.CssClass))
            {
                return headerTable.BaseElement.As<GridTableView>();
            }

            RadGrid parentGrid = headerTable.Parent<RadGrid>();
            return
                parentGrid.Find.ById<GridTableView>(parentGrid.ID + "_ctl00");
        }
        #endregion

        #region Methods that Translate Actions
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element commandElement = (Element) (object) command.Element;

            //--------------- mouse click
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // we need to parse the id from the translator element since the actual element's id not yet added the prefix
                string idValue = translatorLocatorElement.IdAttributeValue;
                // Keeps the text before the first underscore, so "RadGrid1_ctl00" gives
                // "RadGrid1". The helper then requires the clicked element's id to start with this
                // prefix.
                string hypenatedIDs = idValue.Substring(0, idValue.IndexOf('_'));
                GridCommandItemType commandType;
                if (IsGridCommandItemAnchorOrInput(commandElement, hypenatedIDs, out commandType))
                {
                    // Climbs from the clicked element to its table and then to the row holding
                    // that table. The row's parent tag decides the placement.
                    HtmlTableRow parentRow = CommonHelper.GetControl(commandElement).Parent<HtmlTable>().Parent<HtmlTableRow>();
                    // A row whose parent is thead gives Top. Any other parent, such as tbody,
                    // gives Bottom.
                    GridCommandItemLocation commandLocation =
                        parentRow.BaseElement.Parent.TagName.Equals("thead")
                            ? GridCommandItemLocation.Top
                            : GridCommandItemLocation.Bottom;
                    recordedDescriptor = new CommandItemAction(translatorLocatorElement, commandType, commandLocation);
                    return true;
                }
            }

            // Clicks that are not command-item buttons, and every other command type, leave
            // recordedDescriptor null.
            return false;
        }
        #endregion //Methods that Translate Actions

        #region Methods that return verification
        /// <summary>
        /// Eight descriptor types offered for a table view.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TableViewNameVerificationDescriptor), typeof(ItemCountVerificationDescriptor),
                                typeof(MultiColumnSortingVerificationDescriptor), typeof(TableIsInInsertModeVerificationDescriptor),
                                typeof(TableFilterItemVisibleVerificationDescriptor), typeof(EditedIndexesVerificationDescriptor),
                                typeof(ExpandedIndexesVerificationDescriptor), typeof(MultiColumnHeaderVerificationDescriptor)};
        }

        /// <summary>
        /// Lists CommandItemAction, the only action TranslateCommand creates.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]{typeof(CommandItemAction)};
            }
        }

        #endregion //Methods that return verification

        #region Helper Methods
        /// <summary>
        /// True only for an anchor or input whose id starts with the grid id and which lies in a
        /// table inside a row whose class starts with "rgCommandRow" that holds an rgCommandTable.
        /// A button that matches none of the known ids and classes returns false, with commandType
        /// left at AddNew.
        /// </summary>
        private static bool IsGridCommandItemAnchorOrInput(Element element, string gridId, out GridCommandItemType commandType)
        {
            // The out value is preset so that every early return leaves it assigned.
            commandType = GridCommandItemType.AddNew;
            // Only anchors and inputs whose id starts with the grid id can qualify.
            if ((element.ElementType != ElementType.Anchor && element.ElementType != ElementType.Input) ||
                !element.IdAttributeValue.StartsWith(gridId, StringComparison.CurrentCulture))
            {
                return false;
            }

            // check if the anchor belong to the command item tr
            HtmlTableCell cell = CommonHelper.GetControl(element).Parent<HtmlTableCell>();
            string idValue = element.IdAttributeValue;
            string cssClass = element.CssClassAttributeValue;

            // The id suffix or the exact class decides the type. For example, id
            // "RadGrid1_ctl00_InitInsertButton" or class "rgAdd" gives AddNew.
            if (idValue.EndsWith("InitInsertButton", StringComparison.CurrentCulture) || "rgAdd".Equals(cssClass))
            {
                commandType = GridCommandItemType.AddNew;
            }
            else if (idValue.EndsWith("RebindGridButton", StringComparison.CurrentCulture) || "rgRefresh".Equals(cssClass))
            {
                commandType = GridCommandItemType.Refresh;
            }
            else if (cssClass.Contains("rgExp"))
            {
                // Only exact export classes are mapped; any other rgExp class is no known button.
                switch (cssClass)
                {
                    case "rgExpCSV":
                        commandType = GridCommandItemType.ExportCsv;
                        break;
                    case "rgExpXLS":
                        commandType = GridCommandItemType.ExportExcel;
                        break;
                    case "rgExpPDF":
                        commandType = GridCommandItemType.ExportPdf;
                        break;
                    case "rgExpDOC":
                        commandType = GridCommandItemType.ExportWord;
                        break;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }

            // A known type is not enough. The element must also sit in a table whose parent row's
            // class starts with "rgCommandRow", and that row must contain a table whose class
            // contains rgCommandTable.
            HtmlTable parentTable = cell.Parent<HtmlTable>();
            HtmlTableRow parentRow = parentTable.Parent<HtmlTableRow>();
            if (parentRow != null && parentRow.CssClass.StartsWith("rgCommandRow", StringComparison.Ordinal))
            {
                // search for the command table
                HtmlTable table = parentRow.Find.ByAttributes<HtmlTable>("class=~rgCommandTable");
                return (table != null);
            }
            return false;
        }

        #endregion //Helper Methods
    }
}
