/*
 * Recognizes recorded browser commands that land inside a RadGrid data cell and turns them into
 * grid-level actions: row selection, expand/collapse, inline update/cancel, edit and delete.
 * Locators tells the framework which td elements belong to this translator, and ParentLocators
 * places it beneath the data-item (row) translator. TranslateCommand is then handed the matched
 * cell together with the captured command. It reads the row id and sibling index from the cell's
 * parent, branches on the command type and on the clicked element's type and id suffix, and fills
 * recordedDescriptor only when a known pattern matches. GetVerifications offers the two
 * cell-content verifications for the same cells.
 */
using System.Linq;
using System;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions; //Use VerificationException

using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class GridDataCellTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built lazily by Locators on first read and then reused for the lifetime of this
        /// translator instance.
        /// </summary>
        FindParam[] findParams;

        /// <summary>
        /// Locators.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    //It is becoasue - externaly button are's table cells :(
                    FindParam fp = new FindParam("class=!ResizeItem_");
                    // ParentChild lets the search also test the constraint attached below, not
                    // only the cell's own attributes.
                    fp.Type = FindType.ParentChild;

                    // The constraint at relative position -1 requires a class containing "Row_"
                    // but containing neither "Command" nor "Filter", so cells of command and
                    // filter rows are left out. In this find-expression syntax '~' is a partial
                    // match and '!' an exclusion.
                    FindParamConstraint fpc = new FindParamConstraint(-1,
                        new FindParam("class=~Row_", "class=!Command", "class=!Filter"));


                    //It is because GridFilterCheckBox is a table cell :(
                    fp.Constraints = new FindParamConstraint[] { fpc };

                    // Together with the class filter above, only td elements whose class does not
                    // contain ResizeItem_ qualify.
                    fp.TagName = "td";

                    findParams = new FindParam[] { fp };
                }

                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            // A new array is returned on each read; this cell translator is only offered beneath a
            // match of GridDataItemTranslator.
            get { return new Type[]{typeof (GridDataItemTranslator)}; }
        }

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Stays null whenever the method returns false, so callers must check the return value
            // before using it.
            recordedDescriptor = null;

            // The clicked element's id and the row's id drive every branch decision below.
            Element controlElement = command.Element;
            String controlElementId = controlElement.IdAttributeValue;

            // Obtain the target RadGridTable indes from the parent row index
            String parentControlElementId = translatorLocatorElement.Parent.IdAttributeValue;
            // rowIndex is the row's position among its same-tag siblings and becomes the row index
            // of every action created below. The next line takes the row id's text before its
            // first '_' as the grid prefix, e.g. "RadGrid1_ctl00__0" gives "RadGrid1". A row id
            // with no '_' makes Substring(0, -1) throw.
            int rowIndex = translatorLocatorElement.Parent.AbsoluteSiblingTagIndex;

            // Obtain the grid client id prefix from the parent row id
            String parentControlIdPrefix = parentControlElementId.Substring(0, parentControlElementId.IndexOf('_'));

            // Obatain the target control instance type
            ElementType controlElementType = controlElement.ElementType;


            // Only Click and Check commands are translated; any other command type falls through
            // to return false.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Check if the user clicked on a link (cell) in the table
                if (controlElement.ElementType == ElementType.TableCell)
                {
                    // This is a click on the cell itself, and the table is reached as the cell
                    // control's RadGridTableView parent.
                    RadGridDataCellHtmlControl gridDataCell = controlElement.As<RadGridDataCellHtmlControl>();
                    RadGridTableViewHtmlControl gridTable = gridDataCell.Parent<RadGridTableViewHtmlControl>();

                    // Check for selection enabled
                    if (gridTable.AllowRowSelection)
                    {
                        // Insert the selecting item action
                        recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, rowIndex);
                        // When row selection is off, a cell click is not examined further and the
                        // method returns false.
                        return true;
                    }
                }

                else
                {
                    // Check for expand/collapse child table
                    ExpandCollapseActionType actionType;
                    // IsExpandCollapseButton runs first and always assigns actionType. The id
                    // suffix must also match, so an rgExpand/rgCollapse link with a different id
                    // is not recorded here.
                    if (IsExpandCollapseButton(controlElement, out actionType) &&
                        controlElementId.EndsWith("_GECBtnExpandColumn", StringComparison.Ordinal))
                    {
                        // Insert the expanding item action
                        recordedDescriptor = new ItemExpandCollapseAction(translatorLocatorElement,
                                                                            rowIndex,
                                                                            actionType);
                        return true;
                    }

                    else

                        // Check for update/cancel buttons in InLine edit mode
                        if (controlElementId.EndsWith("_UpdateButton", StringComparison.Ordinal) ||
                            controlElementId.EndsWith("_CancelButton", StringComparison.Ordinal))
                        {
                            // Insert the update table item action
                            recordedDescriptor = new ItemUpdateCancelAction(translatorLocatorElement, GridEditMode.InLine, controlElementId, rowIndex);
                            // Update and Cancel buttons are matched by id suffix alone, regardless
                            // of element type or grid prefix. They are always recorded as InLine
                            // edit mode, with the clicked id kept in the action.
                            return true;
                        }

                        else

                            // Check for enabled grid edit or delete buttons
                            if (controlElementId.StartsWith(parentControlIdPrefix, StringComparison.Ordinal) &&
                                (controlElementType == ElementType.LinkButton ||
                                controlElementType == ElementType.Image))
                            {
                                // Check for edit button
                                if (controlElementId.EndsWith("EditButton", StringComparison.Ordinal))
                                {
                                    // Insert the edit table item action
                                    recordedDescriptor = new ItemEditDeleteAction(translatorLocatorElement,
                                        GridEditDeleteActionType.Edit, rowIndex);
                                    // "EditButton" has no leading underscore, so any id ending
                                    // that way is recorded as Edit, e.g. one ending
                                    // "_AutoGeneratedEditButton". The id must also start with the
                                    // grid prefix and belong to a link button or image.
                                    return true;
                                }

                                else

                                    // Check for delete button
                                    if (controlElementId.EndsWith("_AutoGeneratedDeleteButton", StringComparison.Ordinal))
                                    {
                                        // Insert the delete table item action
                                        recordedDescriptor = new ItemEditDeleteAction(translatorLocatorElement,
                                            GridEditDeleteActionType.Delete, rowIndex);
                                        // Delete requires the exact "_AutoGeneratedDeleteButton"
                                        // suffix; other delete button ids fall through to false.
                                        return true;
                                    }
                            }
                }
            }

            else

                if (command.CommandType.BrowserCommandType == BrowserCommandType.Check)
                {
                    // Check for selection check-box commands (SelectCheckBox)
                    HtmlInputCheckBox gridCheckBox = controlElement.As<HtmlInputCheckBox>();
                    // The checkbox wrapper is created before the id test. Only ids containing
                    // "SelectCheckBox" are recorded, and the action carries the box's current
                    // Checked state, so it can express both selecting and unselecting.
                    if (controlElementId.Contains("SelectCheckBox"))
                    {
                        // Insert the select item action
                        recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, gridCheckBox.Checked, rowIndex);
                        return true;
                    }
                }

            // Reached for unmatched elements, for cell clicks with selection disabled, and for
            // command types other than Click and Check.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Both cell-content verification descriptors are offered for cells matched by this
            // translator.
            return new Type[]{typeof(TableCellContentVerificationDescriptor)
                                ,typeof(TableCellContentForRuleEditorVerificationDescriptor)};
        }

        #endregion

        #region Helpers

        private static bool IsExpandCollapseButton(Element element, out ExpandCollapseActionType actionType)
        {
            // The comparison below is exact, whole-string equality, so a class attribute with
            // extra classes such as "rgExpand other" is not recognized.
            string className = element.GetAttributeValueOrEmpty("class");

            // Set a default value
            actionType = ExpandCollapseActionType.Collapse;

            // Check for link element has class value as 'rgExpand'
            if (element.ElementType == ElementType.LinkButton)
            {
                if (className.Equals("rgExpand") || className.Equals("rgCollapse"))
                {
                    // rgExpand maps to Expand and rgCollapse to Collapse. When the method returns
                    // false, the out value stays at the Collapse default and the caller ignores
                    // it.
                    actionType = className.Equals("rgExpand") ? ExpandCollapseActionType.Expand : ExpandCollapseActionType.Collapse;
                    return true;
                }
            }

            // Default value, not found
            return false;
        }

        #endregion
    }
}
