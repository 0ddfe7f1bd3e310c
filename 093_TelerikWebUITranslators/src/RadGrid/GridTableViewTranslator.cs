using System;
using System.ComponentModel.Design;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// A translator for RadGrid grid table views.
    /// </summary>
    public class GridTableViewTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on first access to Locators and reused afterwards.
        /// </summary>
        FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // Matches the master table. The id=! entries keep the pager tables out of this
                    // locator.
                    FindParam gridFind = new FindParam(new string[] { "class=~MasterTable", "id=!_Pager", "id=!_TopPager" });
                    gridFind.TagName = HtmlTable.Tag;

                    // To detect that this is a RadGrid, inversely searching the
                    // parent element for the specified grid CSS class name
                    FindParam gridCss = new FindParam(new string[] { "class=~RadGrid RadGrid_" });
                    gridFind.Constraints = new FindParamConstraint[] { new FindParamConstraint(
                        FindParamConstraint.Operator.Inverse, gridCss) };

                    // We are in Edit mode for the child table: this is a really big
                    // new feature... be careful with ID's and be precise and strict!
                    FindParam editForm = new FindParam(new string[] { "class=~MasterTable" });
                    editForm.TagName = HtmlTable.Tag;

                    // Even more constraints, for identifying the edit form only
                    FindParam gridData = new FindParam(new string[] { "id=~_GridData" });
                    editForm.Constraints = new FindParamConstraint[] { new FindParamConstraint(
                        FindParamConstraint.Operator.Inverse, gridData) };

                    FindParam detail = new FindParam(new string[] { "class=~DetailTable" });
                    detail.TagName = HtmlTable.Tag;

                    // This locator maps the elements that proide support for RadGrid:
                    // - The Table
                    // - The GridData (the form)
                    // - The EditFormTable

                    this.findParams = new FindParam[] { gridFind, editForm, detail };
                }

                return this.findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Table views are located only inside an element already located by
                // GridTranslator.
                return new Type[] { typeof(GridTranslator) };
            }
        }

        /// <summary>
        /// Try to translate the passed command to an ActionDescriptor.
        /// </summary>
        /// <param name="translatorLocatorElement">The element identified by the translator locator that caused the engine to trigger a callback to this translator.</param>
        /// <param name="command">The captured command that caused the callback to this translator.</param>
        /// <param name="recordedDescriptor">The result action descriptor.</param>
        /// <returns>True if this translator translated the command, otherwise false.</returns>
        public bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.CapturedCommand command, out ArtOfTest.WebAii.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = command.Element;

            // Only interested when we have to take actions
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                string gridId = translatorLocatorElement.IdAttributeValue;
                // The grid name is the id up to the first underscore: "RadGrid1_ctl00" gives
                // "RadGrid1". Buttons are matched by this prefix.
                string gridName = gridId.Substring(0, gridId.IndexOf('_'));

                GridCommandItemType itemType;
                if (IsGridCommandItemAnchorOrInput(element, gridName, out itemType))
                {
                    // Recorded against the table view element, not against the clicked button.
                    recordedDescriptor = new CommandItemAction(translatorLocatorElement, itemType);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the verification descriptor types that this translator supports.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PageSizeVerificationDescriptor), typeof(ItemsCountVerificationDescriptor),
                typeof(CurrentPageIndexVerificationDescriptor), typeof(PageCountVerificationDescriptor),
                typeof(TableIsInInsertModeVerificationDescriptor), typeof(TableFilterItemVisibleVerificationDescriptor) };
        }

        /// <summary>
        /// Indicates if the element clicked is an RadGrid command item:
        /// - refresh
        /// - initial insert
        /// </summary>
        /// <param name="element"></param>
        /// <param name="gridId"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        private static bool IsGridCommandItemAnchorOrInput(Element element, string gridId, out GridCommandItemType commandType)
        {
            // The out value must be set on every path. AddNew is also left in it when a button
            // matches neither the insert nor the refresh pattern, and false is returned.
            commandType = GridCommandItemType.AddNew;

            // If we are checking to see if the button of the control was clicked
            if (element.ElementType != ElementType.Anchor && element.ElementType != ElementType.InputButton)
            {
                return false;
            }

            // Does the element correspond to the specific grid?
            if (!element.IdAttributeValue.StartsWith(gridId, StringComparison.CurrentCulture))
            {
                return false;
            }

            HtmlTableCell parent = null;

            // As the parent object in HtmlTableCell
            switch (element.ElementType)
            {
                case ElementType.Anchor:
                    HtmlAnchor anchor = element.As<HtmlAnchor>();
                    parent = anchor.Parent<HtmlTableCell>();
                    break;

                case ElementType.InputButton:
                    // Only Button and Submit inputs get a parent cell. Other input types leave it
                    // null and are rejected below.
                    switch (element.InputElementType)
                    {
                        case InputElementType.Button:
                            HtmlInputButton inputButton = element.As<HtmlInputButton>();
                            parent = inputButton.Parent<HtmlTableCell>();
                            break;

                        case InputElementType.Submit:
                            HtmlInputSubmit inputSubmit = element.As<HtmlInputSubmit>();
                            parent = inputSubmit.Parent<HtmlTableCell>();
                            break;
                    }
                    break;
            }

            // Take an interest in a couple of the commands only for now:
            // - Insert: the button id ends with "InitInsertButton" or its class is "rgAdd"
            // - Refresh: the button id ends with "RebindGridButton" or its class is "rgRefresh"

            string id = element.IdAttributeValue;
            string cssClass = element.GetAttributeValueOrEmpty("class");

            // Matches by id suffix or by exact class. Insert is tested first, so an element that
            // fits both patterns is recorded as AddNew.
            if (id.EndsWith("InitInsertButton", StringComparison.CurrentCulture) || "rgAdd".Equals(cssClass))
            {
                commandType = GridCommandItemType.AddNew;
            }
            else if (id.EndsWith("RebindGridButton", StringComparison.CurrentCulture) || "rgRefresh".Equals(cssClass))
            {
                commandType = GridCommandItemType.Refresh;
            }
            else
            {
                return false;
            }

            // The command type is already set at this point, but a null parent still returns
            // false.
            if (parent == null)
            {
                return false;
            }

            // Ensure that we are inside a RadGrid before capturing
            HtmlTable table = parent.Parent<HtmlTable>();
            // Walks from cell to table to row. The command buttons sit in a nested table, and its
            // containing row carries the command row class.
            HtmlTableRow row = table.Parent<HtmlTableRow>();
            if (row == null)
            {
                return false;
            }

            // All the Grid command items seems to be located under a "GridCommandRow_" class
            return row.BaseElement.GetAttributeValueOrEmpty("class")
                .StartsWith("GridCommandRow_", StringComparison.Ordinal);
        }
    }
}
