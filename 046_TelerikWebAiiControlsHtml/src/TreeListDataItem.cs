using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Provides common actions and verifications for the TreeListDataItem control.
    /// </summary>
    public class TreeListDataItem : HtmlTableRow
    {
        /// <summary>
        /// Matches rows whose class contains "rtl", whose tag is tr and whose id contains "_ctl",
        /// under any tbody ancestor; built once per instance by the constructors.
        /// </summary>
        private HtmlFindExpression treeListItemLocator;
        private IList<TreeListDataCell> cells;
        private int itemIndex;
        private TreeListDataCell firstCell;
        private Element expandCollapseButton;
        private Element liteExpandCollapseButton;
        /// <summary>
        /// Set only when AssignElement validates the control; until then ClientSideLocator formats
        /// a null id.
        /// </summary>
        private string treeListId;

        #region Constructors

        public TreeListDataItem()
        {
            InitializeTreeListItemLocator();
        }

        public TreeListDataItem(Element element)
            : base(element)
        {
            InitializeTreeListItemLocator();
        }

        #endregion

        #region Properties

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return treeListItemLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Uses itemIndex, the number after the last underscore of the row id, as the index
                // into get_dataItems(). For an id ending "_ctl07" that gives get_dataItems()[7].
                return string.Format("$find('{0}').get_dataItems()[{1}]",
                    treeListId, itemIndex);
            }
        }

        /// <summary>
        /// Gets the state of the tree list data item: expanded - true, collapsed - false.
        /// </summary>
        public bool Expanded
        {
            get
            {
                // The button's class reads "rtlCollapse" while the row is open, because the button
                // then offers to collapse it. A row with no button is reported as collapsed.
                if (CanExpand && ExpandCollapseButton.CssClassAttributeValue.Contains("rtlCollapse"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the state of the tree list data item: expanded - true, collapsed - false.
        /// </summary>
        [Obsolete("This method is obsolete. Use Expanded instead.")]
        public bool LiteExpanded
        {
            get
            {
                if (CanLiteExpand && LiteExpandCollapseButton.CssClassAttributeValue.Contains("rtlCollapse"))
                {
                    return true;
                }
                return false;
            }
        }        

        /// <summary>
        /// Gets a value that indicates whether the tree list data item is in edit or not.
        /// </summary>
        public bool Edited
        {
            get
            {
                // Reads the row's CSS class, not client state, so it follows whatever class the
                // page renders for an edited row.
                return CssClass.Contains("rtlREdit");
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the tree list data item can be edited.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                // True as soon as any one cell reports CanEditItem; a row with no cells gives
                // false.
                foreach (var item in AllCells)
                {
                    if (item.CanEditItem)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the tree list data item can be selected.
        /// </summary>
        public bool CanSelect
        {
            get
            {
                // Reads the setting from the enclosing RadTreeList, so every row of one grid gives
                // the same answer.
                return Parent<RadTreeList>().AllowRowSelection;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the tree list data item can be expanded or not.
        /// </summary>
        public bool CanExpand
        {
            get
            {                
                if (ExpandCollapseButton != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the tree list data item can be expanded or not.
        /// </summary>
        [Obsolete("This method is obsolete. Use CanExpand instead.")]
        public bool CanLiteExpand
        {
            get
            {
                if (LiteExpandCollapseButton != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the tree list data item is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return CallMethod<bool>("get_selected()");
            }
        }

        /// <summary>
        /// Returns the display index of the data item.
        /// </summary>
        public int Index
        {
            get
            {
                // The client value comes back as a string and is parsed, so a non-numeric result
                // throws FormatException.
                return int.Parse(CallMethod<string>("get_displayIndex()"));
            }
        }

        /// <summary>
        /// Gets the nested level of the tree list data item.
        /// </summary>
        public int NestedLevel
        {
            get
            {
                // Reads private client fields of the data item, so these values depend on the
                // client object's internal layout.
                return int.Parse(CallMethod<string>("_data._hIndex.NestedLevel"));
            }
        }

        /// <summary>
        /// Gets the level index of the tree list data item.
        /// </summary>
        public int LevelIndex
        {
            get
            {
                return int.Parse(CallMethod<string>("_data._hIndex.LevelIndex"));
            }
        }

        /// <summary>
        /// Returns a collection of TreeListDataCell's in the tree list data item.
        /// </summary>
        public IList<TreeListDataCell> AllCells
        {
            get
            {
                // Cached after the first search and cleared only by AssignElement, so rows added
                // or removed afterwards are not seen until the element is reassigned.
                if (cells == null)
                {
                    //Gets all data cells that belong to the data item                    
                    cells = new List<TreeListDataCell>(Find.AllByCustom<TreeListDataCell>(cell => ID.Equals(cell.Parent<HtmlTableRow>().ID))); ;
                }
                return cells;
            }
        }

        /// <summary>
        /// Returns the first HtmlTableCell object of the tree list data item.
        /// </summary>
        public TreeListDataCell FirstDataCell
        {
            get
            {
                // Returns a fresh, unattached TreeListDataCell rather than null when no cell
                // carries "rtlCF", so callers cannot test the result for null.
                firstCell = new TreeListDataCell();

                foreach (var cell in AllCells)
                {
                    if (cell.CssClass.Contains("rtlCF"))
                    {
                        firstCell = cell;
                        break;
                    }
                }

                return firstCell;
            }
        }

        /// <summary>   
        /// Gets the Element for the expand/collapse button of the tree list data item.
        /// </summary>
        private Element ExpandCollapseButton
        {
            get
            {
                // Searches cell by cell and stops at the first match. The result is also kept in
                // the field, so a later call that finds nothing returns null again.
                foreach (var cell in AllCells)
                {
                    expandCollapseButton = cell.Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlExpand") || button.CssClassAttributeValue.Contains("rtlCollapse"));

                    if (expandCollapseButton != null)
                    {
                        break;
                    }
                }

                return expandCollapseButton;
            }
        }

        /// <summary>   
        /// Gets the Element for the expand/collapse button of the tree list data item.
        /// </summary>
        private Element LiteExpandCollapseButton
        {
            get
            {
                foreach (var cell in AllCells)
                {
                    liteExpandCollapseButton = cell.Find.ByCustom(button => button.CssClassAttributeValue.Contains("rtlExpand") || button.CssClassAttributeValue.Contains("rtlCollapse"));

                    if (liteExpandCollapseButton != null)
                    {
                        break;
                    }
                }

                return liteExpandCollapseButton;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the absolute index of the tree list data item.
        /// </summary>
        /// <param name="id">The ID of the tree list data item.</param>
        /// <returns></returns>
        public static int GetAbsoluteRowIndex(string id)
        {
            // Takes the text after the last "_ctl" and subtracts 2. For "...__ctl05" the result is
            // 3. An id without "_ctl" makes int.Parse fail on the whole id.
            var splitParts = id.Split(new string[] { "_ctl" }, StringSplitOptions.None);

            return int.Parse(splitParts[splitParts.Length - 1]) - 2;
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // Fields are refreshed only when validation passes; any exception is reported
                // through AssignFailed and then rethrown.
                if (ValidateControl())
                {
                    // Clears the cell cache so AllCells searches again under the new element.
                    cells = null;
                    itemIndex = GetRowIndex(this.ID);
                    treeListId = Parent<RadTreeList>().ID;
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the row index (the '_ctl' suffix) of the tree list data item in the DOM.
        /// </summary>
        /// <param name="id">The server id of the tree list data item.</param>
        /// <returns></returns>
        public static int GetRowIndex(string id)
        {
            // Parses everything after the last underscore, so "x_ctl07" would fail; the value must
            // be purely numeric after that underscore.
            return int.Parse(id.Substring(id.LastIndexOf("_") + 1));
        }

        /// <summary>
        /// Selects the tree list data item.
        /// </summary>
        public void Select()
        {
            CallMethod("set_selected(true)"); 
        }

        /// <summary>
        /// Expands the tree list data item.
        /// </summary>
        public void Expand()
        {
            // Throws unless the row has a button and is currently collapsed; the exception text is
            // shared with Collapse.
            if (CanExpand && !Expanded)
            {
                // Prefers the wrapped control's Click. If no control wraps the button, it falls
                // back to a real mouse click on the raw element.
                if (CommonHelper.GetControl(ExpandCollapseButton) != null)
                {
                    CommonHelper.GetControl(ExpandCollapseButton).Click();
                }
                else
                {
                    ExpandCollapseButton.As<HtmlButton>().MouseClick();
                }

                // Polls every 500 ms for up to 4.5 s until the row reports expanded; Refresh then
                // reloads the DOM so later reads see the new rows.
                new WaitSync(timeout: 5000, checkInterval: 500).For(item => item.Expanded, this, timeout: 4500);
                Refresh();
            }
            else
            {
                throw new InvalidOperationException("This DataItem cannot be collapsed or is not expanded!");
            }
        }

        /// <summary>
        /// Expands the tree list data item.
        /// </summary>
        [Obsolete("This method is obsolete. Use Expand instead.")]
        public void LiteExpand()
        {
            if (CanLiteExpand && !LiteExpanded)
            {
                CommonHelper.GetControl(LiteExpandCollapseButton).Click();
                new WaitSync(timeout: 5000, checkInterval: 500).For(item => item.LiteExpanded, this, timeout: 4500);
                Refresh();
            }
            else
            {
                throw new InvalidOperationException("This DataItem cannot be collapsed or is not expanded!");
            }
        }

        /// <summary>
        /// Collapses the tree list data item.
        /// </summary>
        public void Collapse()
        {
            // Mirror of Expand: the row must have a button and be open, otherwise it throws.
            if (CanExpand && Expanded)
            {                
                if (CommonHelper.GetControl(ExpandCollapseButton) != null)
                {
                    CommonHelper.GetControl(ExpandCollapseButton).Click();
                }
                else
                {
                    ExpandCollapseButton.As<HtmlButton>().MouseClick();
                }

                // Waits for the reverse condition, the row no longer expanded, before refreshing.
                new WaitSync(timeout: 5000, checkInterval: 500).For(item => !item.Expanded, this, timeout: 4500);
                Refresh();
            }
            else
            {
                throw new InvalidOperationException("This DataItem cannot be collapsed or is not expanded!");
            }
        }

        /// <summary>
        /// Collapses the tree list data item.
        /// </summary>
        [Obsolete("This method is obsolete. Use Collapse instead.")]
        public void LiteCollapse()
        {
            if (CanLiteExpand && LiteExpanded)
            {
                CommonHelper.GetControl(LiteExpandCollapseButton).Click();
                new WaitSync(timeout: 5000, checkInterval: 500).For(item => !item.LiteExpanded, this, timeout: 4500);
                Refresh();
            }
            else
            {
                throw new InvalidOperationException("This DataItem cannot be collapsed or is not expanded!");
            }
        }

        /// <summary>
        /// Provides asserts that verify the state of the Ajax control.
        /// You can therefore check the state returned by the asserts.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region Private Methods

        private void InitializeTreeListItemLocator()
        {
            // The "~" operator means partial match, so any class containing "rtl" and any id
            // containing "_ctl" qualifies.
            treeListItemLocator = new HtmlFindExpression(
                "class=~rtl",
                "tagname=tr",                 
                "id=~_ctl");

            // A depth of -1 lets the tbody be any ancestor rather than the direct parent.
            ArtOfTest.Common.HierarchyConstraint constraint =
                new ArtOfTest.Common.HierarchyConstraint(
                    new HtmlFindExpression("tagname=tbody"), -1);

            treeListItemLocator.AddHierarchyConstraint(constraint);
        }

        #endregion
    }
}
