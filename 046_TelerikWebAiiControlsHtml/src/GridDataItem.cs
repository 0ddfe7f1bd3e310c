namespace Telerik.WebAii.Controls.Html
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    #endregion

    /// <summary>
    /// This class provides basic DataItem functionality for the RadGrid control.
    /// </summary>
    public class GridDataItem : HtmlTableRow
    {
        //Private fields
        private HtmlFindExpression gridItemLocator;

        /// <summary>
        /// Set by AssignElement from this row's own ID: the text before "_ctl00" is taken as the
        /// grid's client ID.
        /// </summary>
        private string gridId;
        /// <summary>
        /// The numeric suffix after the last underscore of the row ID, e.g. "Grid1_ctl00__7" gives
        /// 7.
        /// </summary>
        private int itemIndex;
        /// <summary>
        /// Filled on first read of DataCells and reset to null whenever a new element is assigned.
        /// </summary>
        private IList<GridDataCell> dataCells;

        /// <summary>
        /// Instantializes a new instance of this class. This constructor
        /// is usually not called explicity by users. It will be called when you
        /// call a .As(...) convertor method, or by the Actions class when you call
        /// Project.Dom.Locate or Project.DomNavigate methods.
        /// </summary>
        public GridDataItem()
        {
            // The locator must exist before the framework can use LocatorExpression to match or
            // find this row.
            this.InitializeGridItemLocator();
        }

        /// <summary>
        /// Instantializes a new instance of this class with the LocatorExpression property of the Control class
        /// over the given Element instance. 
        /// <param name="element">Element instance to use.</param>
        /// </summary>
        public GridDataItem(Element element) : base(element)
        {
            this.InitializeGridItemLocator();
        }

        /// <summary>
        /// The Find expression to use when locating the dom element that corresponds to 
        /// this DataItem class instance
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.gridItemLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Points at the client-side data item with the same index as the one parsed from
                // the row ID, inside the owning table's grid object.
                return string.Format("$find('{0}').get_dataItems()[{1}]", this.Parent<HtmlTable>().ID, this.itemIndex);
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets if the DataItem can be selected.
        /// </summary>
        public bool CanSelect
        {
            get
            {
                string rowSelectValueScript = string.Format("$find(\"{0}\").ClientSettings.Selecting.AllowRowSelect", this.gridId);
                // The script result is a string; empty or missing output is read as false, not
                // passed to bool.Parse.
                string rowSelectValue = this.OwnerBrowser.Actions.InvokeScript(rowSelectValueScript);

                // bool.Parse accepts "true" or "false" in any case and throws on any other
                // non-empty text.
                return !string.IsNullOrEmpty(rowSelectValue) && bool.Parse(rowSelectValue);
            }
        }

        /// <summary>
        /// Gets if the DataItem can be expanded.
        /// </summary>
        public bool CanExpand
        {
            get
            {
                return this.ExpandCollapseButton != null ? true : false;
            }
        }

        /// <summary>
        /// Gets if the DataItem can be edited in place
        /// </summary>
        public bool CanEdit
        {
            get
            {
                foreach (GridDataCell cell in this.DataCells)
                {
                    if (cell.CanEditItem)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        ///  Gets if the DataItem can be deleted
        /// </summary>
        public bool CanDelete
        {
            get
            {
                foreach (GridDataCell cell in this.DataCells)
                {
                    if (cell.CanDeleteItem)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets if the DataItem is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.CallMethod<bool>("get_selected()");
            }
        }

        /// <summary>
        /// Gets if the DataItem is within in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return this.CallMethod<bool>("get_isInEditMode()");
            }
        }

        /// <summary>
        /// Gets if the DataItem is in edit mode.
        /// </summary>
        public bool Edited
        {
            get
            {
                // Ordinal comparison, so only a class attribute that starts exactly with
                // "rgEditRow" counts; the same class appearing later in the attribute does not.
                return this.CssClass.StartsWith("rgEditRow", StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Gets if the DataItem is expanded.
        /// </summary>
        public bool Expanded
        {
            get
            {
                Element button = this.ExpandCollapseButton;

                if (button == null)
                {
                    return false;
                }

                var idClue = button.IdAttributeValue;

                // A button whose ID ends in this suffix shows no expand or collapse class, so the
                // state is read from the nested row that follows this one.
                if (idClue.EndsWith("_GECBtnExpandColumn", StringComparison.Ordinal))
                {
                    // AbsoluteSiblingTagIndex is zero-based, so adding one gives the body row
                    // right after this row, e.g. row 4 looks at BodyRows[5].
                    var rowIndex = this.BaseElement.AbsoluteSiblingTagIndex + 1;
                    var rows = this.Parent<HtmlTable>().BodyRows;

                    if (rows.Count > rowIndex)
                    {
                        var nested = rows[rowIndex];

                        // The nested row counts as open only when it has no class and is visible.
                        return string.IsNullOrEmpty(nested.CssClass) && nested.IsVisible();
                    }

                    // This row is the last body row, so there is no nested row to open.
                    return false;
                }
                else
                {
                    // The first child of the button is checked for the collapse class; a button
                    // with no children is checked itself.
                    Element stateElement = button.Children.Count > 0 ? button.Children[0] : button;
                    if (stateElement.CssClassAttributeValue.Contains("rgCollapse"))
                    {
                        return true;
                    }
                    
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the Visible state of the DataItem.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.IsVisible();
            }
        }

        /// <summary>
        /// Gets the ID of the DataItem.
        /// </summary>
        public string ItemId
        {
            get
            {
                return this.CallMethod<string>("get_id()");
            }
        }

        /// <summary>
        /// Gets the ItemIndex of the DataItem (the indicator "Index" from the ID).
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return this.itemIndex;
            }
        }

        /// <summary>
        /// Gets a collection of GridDataCell objects loaded in the DataItem.
        /// </summary>
        public IList<GridDataCell> DataCells
        {
            get
            {
                if (this.dataCells == null)
                {
                    // The cell search can reach cells of nested tables, so only cells whose
                    // closest row has this row's ID are kept.
                    this.dataCells = new List<GridDataCell>(this.Find.AllByCustom<GridDataCell>(cell => this.ID.Equals(cell.Parent<HtmlTableRow>().ID)));
                }

                return this.dataCells;
            }
        }

        #endregion

        #region Private  Properties

        /// <summary>
        /// Gets the Expand/Collapse button of the DataItem.
        /// </summary>
        private Element ExpandCollapseButton
        {
            get
            {
                Element button = null;

                //Traverses only the first cells because Expand column is one of the first
                foreach (HtmlTableCell cell in this.Cells)
                {
                    // The button is matched by an expand or collapse class, or by an ID ending in
                    // "_GECBtnExpandColumn", the case Expanded handles on its own.
                    button = cell.Find.ByCustom(element =>
                        element.CssClassAttributeValue.Contains("rgExpand") ||
                        element.CssClassAttributeValue.Contains("rgCollapse") ||
                        element.IdAttributeValue.EndsWith("_GECBtnExpandColumn", StringComparison.Ordinal));

                    if (button != null)
                    {
                        break;
                    }

                    // The search stops after the cell with index 4; a button further right is
                    // never found and CanExpand is false.
                    if (cell.CellIndex > 3)
                    {
                        break;
                    }
                }

                return button;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the ItemIndex of the DataItem defined by an ID (uses the indicator "Index" from the ID).
        /// </summary>
        /// <param name="id">ID of the DataItem.</param>
        /// <returns>The index of the of the DataItem.</returns>
        public static int GetRowIndex(string id)
        {
            // Parses the text after the last underscore; it throws FormatException when that text
            // is not an integer, and an ID with no underscore is parsed whole.
            return int.Parse(id.Substring(id.LastIndexOf('_') + 1));
        }

        /// <summary>
        /// Assigns the given Element instance to this DataItem invalidating the Gettee
        /// (calls base and adds/updates data row instance properties).
        /// <param name="e">Element instance to use.</param>
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    // Cached cells belong to the previous element and must be found again.
                    this.dataCells = null;

                    this.itemIndex = GetRowIndex(ID);
                    // IndexOf returns -1 when "_ctl00" is absent, and Substring then throws; the
                    // exception goes through AssignFailed and is rethrown.
                    this.gridId = this.ID.Substring(0, this.ID.IndexOf("_ctl00", StringComparison.Ordinal));
                }
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        /// <summary>
        /// Gets ASP.NET AJAX Control Assert which provides an additional set 
        /// of actions, verifications and synchronization options specifically for the RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Expands the this DataItem if it can be expanded.
        /// </summary>
        public void Expand()
        {
            if (this.CanExpand && !this.Expanded)
            {
                Element expandbutton = ExpandCollapseButton;

                CommonHelper.GetControl(expandbutton).Click();
                // The click only starts the expand, so the call polls every 500 ms for up to 5 s
                // until Expanded becomes true.
                new WaitSync(5000, 500).For(item => item.Expanded, this, 5000);
            }
            else
            {
                // This is thrown both when there is no button and when the row is already
                // expanded.
                throw new InvalidOperationException("This DataItem cannot be expanded or is not collapsed!");
            }
        }

        /// <summary>
        /// Collapses the this DataItem if it can be collapsed.
        /// </summary>
        public void Collapse()
        {
            if (this.CanExpand && this.Expanded)
            {
                Element expandbutton = ExpandCollapseButton;

                CommonHelper.GetControl(expandbutton).Click();
                new WaitSync(5000, 500).For(item => !item.Expanded, this, 5000);
                // Refresh reloads the DOM view after collapsing, since the nested rows have
                // changed.
                this.Refresh();
            }
            else
            {
                throw new InvalidOperationException("This DataItem cannot be collapsed or is not expanded!");
            }
        }
        #endregion

        #region Initialization

        private void InitializeGridItemLocator()
        {
            //Initialize findExpression
            this.gridItemLocator = new HtmlFindExpression(
                "class=~Row",
                "class=!GridFooter_",
                "class=!GridPager_",
                "tagname=tr");

            // Additional constraint to narrow down the search space.
            var classConstraint = new HierarchyConstraint(new HtmlFindExpression("tagname=tbody"), -1);
            // A depth of -1 lets the tbody be any ancestor, which keeps header and footer rows in
            // thead or tfoot from matching.
            this.gridItemLocator.AddHierarchyConstraint(classConstraint);
        }
        #endregion
    }
}
