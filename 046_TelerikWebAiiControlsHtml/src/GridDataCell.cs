using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadGrid DataCell (AlternatingItem and Item) control.
    /// </summary>
    /// 
    public class GridDataCell : HtmlTableCell
    {
        private HtmlFindExpression cellLocator;
        private HtmlInputCheckBox clientSelectCheckBox;
        private Element editButton;
        private Element deleteButton;
        private Element undoDeleteButton;
        private Element deleteLiteButton;
        private Element expandCollapseButton;
        private Element expandCollapseButtonMobile;

       #region Constructors

        /// <summary>
        /// Initializes the GridDataCell object
        /// </summary>
        public GridDataCell()
            : base()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Initializes the GridDataCell object using an existing frame Element.
        /// </summary>
        public GridDataCell(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        #endregion

        /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the grid data cell.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return cellLocator; }
        }

        /// <summary>
        /// Returns the value of the current cell
        /// </summary>
        public string CellText
        {
            get
            {
                // If we have such a cell in the grid that contains the "&nbsp;"
                // text then javascript innerText property will return a "null"
                // string instead of "&nbsp;" so we will have to create a "workaround"

                // Invoke javascript innerText method and get the inner text of the cell

                string innerTextJavascript = base.BaseElement.GetPreservedInnerText(true);
                
                // Only a cell whose whole text is the literal entity counts as empty; embedded
                // entities become spaces and the result is trimmed.
                if (innerTextJavascript.Equals("&nbsp;"))
                {
                    return string.Empty;
                }
                else
                {
                    return innerTextJavascript.Replace("&nbsp;", " ").Trim();
                }
            }
        }

        /// <summary>
        /// Gets the parent item's index.
        /// </summary>
        public int ParentItemIndex
        {
            get
            {
                // Get the enclosing tr of the cell
                return Parent<HtmlTableRow>().RowIndex;
            }
        }

        /// <summary>
        /// Returns a boolean value specifying whether the Item can be deleted.
        /// </summary>
        public bool CanDeleteItem
        {
            get
            {
                return deleteButton != null;
            }
        }

        /// <summary>
        /// Returns a boolean value specifying whether the Item can be edited.
        /// </summary>
        public bool CanEditItem
        {
            get
            {
                return editButton != null;
            }
        }

        /// <summary>
        /// Returns a boolean value specifying whether the Item can be expanded/collapsed (applies to hierarchy mode only)
        /// </summary>
        public bool CanExpandCollapseItem
        {
            get
            {
                return expandCollapseButton != null;
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the grid cell is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return CssClass.Contains("rgSelectedCell");
            }
        }

        /// <summary>
        /// Internal use 
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {                    
                    // If client selection grid instance
                    clientSelectCheckBox = Find.ByCustom<HtmlInputCheckBox>(input => input.ID.EndsWith("SelectCheckBox", StringComparison.Ordinal));

                    // Mobile expand collapse button ID: 'RadGridCtl00_ctl04_ctl02_GECBtnExpandColumn'
                    expandCollapseButtonMobile =  Find.ByCustom(button => button.CssClassAttributeValue.Contains("rgExpand") || 
                                                    button.CssClassAttributeValue.Contains("rgCollapse"));

                    // Classic Expand collapse button ID: 'RadGridCtl00_ctl02_ctl02_GECBtnExpandColumn'
                    expandCollapseButton = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rgExpand") || 
                                                                   button.CssClassAttributeValue.Contains("rgCollapse"));

                    // Flexible Expand Collapse buttom ID: 'RadGridCtl00_ctl04_ctl04_ctl02_GECBtnExpandColumn'

                    // Check if this grid instance is in hierarchy mode and if it is locate the "[Expansion/Collapse]" button
                    if (expandCollapseButton == null)
                    {
                        // Falls back to the id suffix for markup whose expand control lacks the
                        // rgExpand or rgCollapse class.
                        expandCollapseButton = Find.ByAttributes("id=~_GECBtnExpandColumn");
                    }

                    if(expandCollapseButtonMobile == null)
                    {
                        expandCollapseButtonMobile = Find.ByAttributes("id=~_GECBtnExpandColumn");
                    }

                    // Find the built-in "Edit" button of the item
                    editButton = Find.ByAttributes("id=~EditButton");

                    // Find the built-in "Delete" button of the item
                    deleteButton = Find.ByAttributes("id=~_AutoGeneratedDeleteButton");
                    if(deleteButton == null)
                    {
                        deleteButton = Find.ByAttributes("id=~_gbcDeleteColumn");
                    }
                    
                    // "Delete" button in the "Lite" skins
                    if (deleteLiteButton == null)
                    {
                        deleteLiteButton = Find.ByAttributes("class=~rgDel");
                    }

                    // Find the "Undo delete" [Batch Editing] button of the item
                    if (undoDeleteButton == null)
                    {
                        undoDeleteButton = Find.ByAttributes("class=~rgBatchUndoDeleteButton");
                    }
                }
            }
            catch (Exception ex)
            {                
                // Reports the failure to the framework, then rethrows so the caller still sees the
                // exception.
                AssignFailed(ex);
                throw;
            }
        }

        #region Methods CellActions

        /// <summary>
        /// Returns an instance of the RadControlAssert which assists in common assertions for Telerik controls.
        /// </summary>
        /// <returns>Returns an instance of the RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Clicks the client-select checkbox located in the cell (if the grid is in client-selection mode)
        /// </summary>
        public void ClientSelectCheckBoxClick()
        {
            if (clientSelectCheckBox == null)
            {
                throw new InvalidOperationException("Client select column is not available!");
            }

            clientSelectCheckBox.Click();            
        }

        /// <summary>
        /// Clicks the [Expand/collapse] button located in this cell (if the grid is in Hierarchy mode)
        /// </summary>
        public void ExpandCollapseButtonClick()
        {
            // A button-tag element is clicked as an HtmlButton; any other expand element goes
            // through CommonHelper.GetControl.
            if (expandCollapseButtonMobile != null && expandCollapseButtonMobile.TagName == "button")
            {
                expandCollapseButtonMobile.As<HtmlButton>().MouseClick();
            }
            else
            {
                if (expandCollapseButton != null)
                {
                    CommonHelper.GetControl(expandCollapseButton).MouseClick();
                }
                else
                {
                    throw new InvalidOperationException("This RadGrid instance is not in hierarchy mode!");
                }
            }
        }

        /// <summary>
        /// Clicks the [Expand/collapse] button located in this cell (if the grid is in Hierarchy mode)
        /// </summary>
        [Obsolete("This method is obsolete. Use ExpandCollapseButtonClick instead.", false)] 
        public void ExpandCollapseButtonMobileClick()
        {
            // Searches again on each call instead of using the field; As is called before the null
            // check, so a missing element may fail there first.
            HtmlButton expandCollapseButtonMobile = Find.ByCustom(button => button.CssClassAttributeValue.Contains("rgExpand") ||
                                                                                   button.CssClassAttributeValue.Contains("rgCollapse")).As<HtmlButton>();

            if (expandCollapseButtonMobile == null)
            {
                throw new InvalidOperationException("This RadGrid instance is not in hierarchy mode!");
            }
            else
            {
                expandCollapseButtonMobile.MouseClick();                
            }
        }

        /// <summary>
        /// Clicks the built-in Edit button located in this cell (if the item of the cell is in Display mode)
        /// </summary>
        public void EditButtonClick()
        {
            if (editButton == null)
            {
                throw new InvalidOperationException("The built-in 'Edit' button cannot be located!");
            }

            // When GetControl returns null the raw element is clicked as an HtmlButton.
            if (CommonHelper.GetControl(editButton) == null)
            {
                editButton.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(editButton).Click();
            }

            // Refresh the table to avoid ddt stale element exceptions 
            Parent<HtmlTable>().Refresh();
        }

        /// <summary>
        /// Clicks the built-in "Undo delete" button located in this cell (if the item of the cell is in Display mode)
        /// </summary>
        public void UndoDeleteButtonClick()
        {
            if (undoDeleteButton == null)
            {
                throw new InvalidOperationException("The built-in 'Undo delete' button cannot be located!");
            }
            else
            {
                undoDeleteButton.As<HtmlButton>().MouseClick();

                // Use refresh to avoid DDT stale element reference exceptions
                Parent<HtmlTable>().Refresh();
            }
        }

        public void DeleteRecord(string item)
        {
            // Passes the grid id, the table view id and the item into the grid's client
            // batch-editing manager; the values go inside double quotes without escaping.
            string jsDelete = string.Format("$find(\"{0}\").get_batchEditingManager().deleteRecord(\"{1}\",\"{2}\")",
                this.Parent<GridTableView>().Parent<RadGrid>().ID, this.Parent<GridTableView>().ID, item);

            OwnerBrowser.Actions.InvokeScript(jsDelete);
        }

        /// <summary>
        /// Clicks the built-in "Edit" button located in this cell (used in Lite theme skins)
        /// </summary>
        [Obsolete("This method is obsolete. Use EditButtonClick instead.", false)] 
        public void EditButtonLiteClick()
        {
            if (editButton == null)
            {
                throw new InvalidOperationException("The built-in 'Edit' button cannot be located!");
            }

            editButton.As<HtmlButton>().MouseClick();
            // Refresh the table to avoid ddt stale element exceptions 
            Parent<HtmlTable>().Refresh();
        }

        /// <summary>
        /// Clicks the built-in "Delete" button located in this cell (if the item is in Display mode)
        /// </summary>
        public void DeleteButtonClick()
        {
            if (deleteButton == null)
            {
                throw new InvalidOperationException("The built-in 'Delete' button cannot be located!");
            }

            if (CommonHelper.GetControl(deleteButton) == null)
            {
                deleteButton.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(deleteButton).Click();
            }
        }

        /// <summary>
        /// Clicks the built-in "Delete" button located in this cell (used for Lite skins only)
        /// </summary>
        [Obsolete("This method is obsolete. Use DeleteButtonClick instead.", false)] 
        public void DeleteButtonClickLite()
        {
            if (deleteLiteButton == null)
            {
                throw new InvalidOperationException("The built-in 'Delete' button cannot be located!");
            }

            deleteLiteButton.As<HtmlButton>().MouseClick();
        }

        /// <summary>
        /// Clicks [Update] button located in this cell. Only for Lite skins.
        /// </summary>
        [Obsolete("This method is obsolete. Use Update instead.", false)] 
        public void UpdateLite()
        {
            UpdateCancelEditedItem(GridEditFormActionType.UpdateLite);
        }

        /// <summary>
        /// Clicks [Cancel] button located in this cell. Only for Lite skins.
        /// </summary>
        [Obsolete("This method is obsolete. Use Cancel instead.", false)] 
        public void CancelLite()
        {
            UpdateCancelEditedItem(GridEditFormActionType.CancelLite);
        }

        /// <summary>
        /// Clicks [Update] button located in this cell
        /// </summary>
        public void Update()
        {
            UpdateCancelEditedItem(GridEditFormActionType.Update);
        }

        /// <summary>
        /// Clicks [Cancel] button located in this cell
        /// </summary>
        public void Cancel()
        {
            UpdateCancelEditedItem(GridEditFormActionType.Cancel);
        }

        private void UpdateCancelEditedItem(GridEditFormActionType action)
        {
            // Every action value maps to a suffix; an empty suffix would make EndsWith match the
            // first element searched.
            string btnId = "";

            switch (action)
            {
                case GridEditFormActionType.Update:
                    {
                        btnId = "_UpdateButton";
                        break;
                    }
                case GridEditFormActionType.UpdateLite:
                    {
                        btnId = "_UpdateButton";
                        break;
                    }
                case GridEditFormActionType.Cancel:
                    {
                        btnId = "_CancelButton";
                        break;
                    }
                case GridEditFormActionType.CancelLite:
                    {
                        btnId = "_CancelButton";
                        break;
                    }
            }
            
            // Matches the first element in the cell whose id ends with the suffix, e.g.
            // "..._UpdateButton"; the Lite and standard actions use the same suffix.
            Element button = Find.ByCustom(btn => btn.IdAttributeValue.EndsWith(btnId, StringComparison.Ordinal));

            if (button == null)
            {
                throw new InvalidOperationException("The built-in 'Update' or 'Cancel' button cannot be located!");
            }

            if (CommonHelper.GetControl(button) == null)
            {
                button.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(button).Click();
            }
        }

        #endregion

        private void InitializeCellLocator()
        {
            // Excludes resize and group cells, which are not data cells.
            this.cellLocator = new HtmlFindExpression(            
                "class=!rgResizeCol",
                "class=!rgGroupCol",
                "tagname=td"
                );
            
            // The cell's direct parent must have a Row class that is neither a command row nor a
            // filter row.
            HierarchyConstraint rowConstraint = new HierarchyConstraint(
                 new HtmlFindExpression(
                    "class=~Row",
                    "class=!Command",
                    "class=!Filter"
                ), 
                -1
            );

            cellLocator.AddHierarchyConstraint(rowConstraint);
        }
    }
}
