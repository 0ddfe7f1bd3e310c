/*
 * Turns recorded browser commands inside tree list data cells into expand/collapse, row-selection
 * and add/edit actions. Cells are located beneath rows found by TreeListDataItemTranslator.
 * TranslateCommand reads the cell's parent row as a TreeListDataItem to get its index, nesting
 * level and level index. Checks run in a fixed order: expand/collapse button, a click on the cell
 * itself, the select-column checkbox, then edit and insert buttons. The first match produces the
 * descriptor. Cells of edit rows are refused outright, and so is any command that matches none of
 * these cases.
 */
using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public class TreeListDataCellTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused afterwards, so the find expression is
        /// created once per translator instance.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches td cells that meet a class condition. The hierarchy constraint below
                    // adds class conditions on the element at hierarchy offset -1, and both must
                    // hold for a cell to be located.
                    HtmlFindExpression br = new HtmlFindExpression("tagname=td", "class=!PagerCell");
                    HtmlFindExpression hierarchyConstraint = new HtmlFindExpression("class=~rtl", "class=!rtlRFooter");
                    HierarchyConstraint co = new HierarchyConstraint(hierarchyConstraint, new int[] { -1 });

                    br.AddHierarchyConstraint(co);

                    findExpressions = new IFindExpression[] { br };
                }

                return findExpressions;
            }
        }


        public override Type[] ParentLocators
        {
            get
            {
                // Cells are searched only within elements already located as tree list data items.
                return new Type[] { typeof(TreeListDataItemTranslator)};
            }
        }


        public override Type ControlType
        {
            get
            {
                return typeof(Telerik.WebAii.Controls.Html.TreeListDataCell);
            }
        }


        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // A cell whose row carries exactly the rtlREdit class belongs to an edit row, so
            // nothing is recorded for it.
            if (translatorLocatorElement.Parent.CssClassAttributeValue == "rtlREdit")
                return false;

            Element element = (Element)command.Element;
            string id = element.IdAttributeValue;
            ElementType type = element.ElementType;
            // The cell's parent row is read as a TreeListDataItem. Its Index feeds the
            // expand/collapse and add/edit descriptors below, and its level data feeds the
            // selection descriptors.
            TreeListDataItem item = translatorLocatorElement.Parent.As<TreeListDataItem>();
            int index = item.Index;

            #region ExpandCollapse

            ExpandCollapseActionType expandCollapseType = ExpandCollapseActionType.Collapse;
            // Checked first, so a click on an expand or collapse button inside a cell is never
            // taken as a row selection.
            if (IsExpandCollapseButton(element,translatorLocatorElement, out expandCollapseType))
            {
                recordedDescriptor = new ItemExpandCollapseActionDexcriptor(translatorLocatorElement, index, expandCollapseType);
                return true;
            }
            #endregion
            #region Item Selection

            // A click on the td itself is treated as a selection attempt. This branch returns in
            // every case, so the checkbox and button checks below never run for table cells.
            if (element.ElementType == ElementType.TableCell)
            {
                Telerik.WebAii.Controls.Html.RadTreeList treeList = item.Parent<Telerik.WebAii.Controls.Html.RadTreeList>();

                // With row selection on, an unselected row records a select with the final flag
                // false. A selected row records the same descriptor with the flag true only when
                // toggle selection is also allowed. For example, AllowRowSelection true,
                // AllowToggleSelection false and a selected row fall to the else branch and record
                // nothing.
                if (treeList.AllowRowSelection && !item.Selected)
                {
                    recordedDescriptor = new TreeListItemSelectionActionDescriptor(translatorLocatorElement,
                        item.Index, item.NestedLevel, item.LevelIndex, treeList.AllowToggleSelection, false);
                    return true;
                }
                else if (treeList.AllowRowSelection && treeList.AllowToggleSelection && item.Selected)
                {
                    recordedDescriptor = new TreeListItemSelectionActionDescriptor(translatorLocatorElement,
                       item.Index, item.NestedLevel, item.LevelIndex, treeList.AllowToggleSelection, true);
                    return true;
                }
                else
                    return false;
            }
            #endregion

            // Select-column checkboxes are recognised by a substring of the clicked element's id
            // and recorded with the Checked state read at translation time.
            if (command.BrowserCommandType == BrowserCommandType.Check || command.BrowserCommandType == BrowserCommandType.Click)
            {
                if (id.Contains("_columnSelectCheckBox"))
                {
                    ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputCheckBox checkBox =null;
                    // A click may land on an element beside the checkbox, so the checkbox is taken
                    // as the first child of the clicked element's parent; a check targets the
                    // checkbox directly.
                    if (command.BrowserCommandType == BrowserCommandType.Click)
                    
                        checkBox = element.Parent.ChildNodes[0].As<HtmlInputCheckBox>();
                    
                    else
                        checkBox = element.As<HtmlInputCheckBox>();

                    recordedDescriptor = new TreeListItemSelectionActionDescriptor(translatorLocatorElement, checkBox.Checked,
                         item.Index, item.NestedLevel, item.LevelIndex);
                    return true;
                }

            }
            #region  Item AddEditDelete

            // Ids are matched by substring and the edit test comes first, so an id containing both
            // EditButton and InsertButton records an Edit.
            if (id.Contains("EditButton"))
            {
                recordedDescriptor = new TreeListItemAddEditDeleteAction(translatorLocatorElement, TreeListAddEditDeleteActionType.Edit, index);
                return true;
            }
            else if (id.Contains("InsertButton"))
            {
                recordedDescriptor = new TreeListItemAddEditDeleteAction(translatorLocatorElement, TreeListAddEditDeleteActionType.Add, index);
                return true;
            }

                #endregion

            return false;
        }

        /// <summary>
        /// Both verifications offered for a cell compare its text.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TreeListDataCellTextIsOrIsNotVerificationDescriptor), typeof(TreeListDataCellTextStringComparisonVerificationDescriptor) };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // Lists each descriptor type that TranslateCommand can produce.
                return new Type[] { typeof(ItemExpandCollapseActionDexcriptor), typeof(TreeListItemSelectionActionDescriptor), typeof(TreeListItemAddEditDeleteAction) };
            }
        }

        #region Helpers

       /// <summary>
       /// Returns true only for an input of type image or submit whose class is exactly rtlExpand
       /// or rtlCollapse; a class attribute carrying any extra class fails the Equals test.
       /// actionType is Collapse whenever false is returned, and Expand only for rtlExpand.
       /// </summary>
       static bool IsExpandCollapseButton(Element element, Element translatorElement, out ExpandCollapseActionType actionType)
        {
            var cssClass = element.CssClassAttributeValue;
            actionType = ExpandCollapseActionType.Collapse;
            ArtOfTest.WebAii.ObjectModel.InputElementType inputType = element.InputElementType;
            if (element.ElementType == ElementType.Input)
            {
                if (inputType == ArtOfTest.WebAii.ObjectModel.InputElementType.Image || inputType == ArtOfTest.WebAii.ObjectModel.InputElementType.Submit)
                {
                    if (cssClass.Equals("rtlExpand") || cssClass.Equals("rtlCollapse"))
                    {
                        actionType = cssClass.Equals("rtlExpand") ? ExpandCollapseActionType.Expand : ExpandCollapseActionType.Collapse;

                        return true;
                    }
                    else
                        return false;
                }
            }
                return false;
        }
        #endregion
    }
}
