/*
 * Wraps one tree list header `th` as a test control. Its client locator indexes the tree list's
 * client column array by the cell's position, and the column properties are read through script on
 * that entry. `AssignElement` keeps the sort input, the sort anchor, the select checkbox and the
 * insert button, but only when the cell has child nodes. `SortOrder` reads the class of the sort
 * element. `Sort` clicks it or, if there is none, the cell's first child. `Reorder` drags this
 * header onto another header found by unique name, and `Resize` calls resize on the client column.
 */
using System;
using System.Drawing;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Controls.Html
{
    public class TreeListHeaderCell : HtmlTableCell
    {
        #region Fields

        HtmlFindExpression cellLocator;
        HtmlInputCheckBox clientSelectCheckBox;

        Element inputSort;
        Element inputSortAnchor;
        Element insertRootItemButton;
        #endregion

        #region Constructor

        public TreeListHeaderCell()
        {
            InitializeHeaderCellLocator();
        }

        public TreeListHeaderCell(Element element)
            : base(element)
        {
            InitializeHeaderCellLocator();
        }

        #endregion

        #region Properties

        public override IFindExpression LocatorExpression
        {
            get { return this.cellLocator; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // With a parent ID of "TL1" and a `CellIndex` of 2, this gives
                // "$find('TL1').get_columns()[2]". It assumes the cell position matches the index
                // of the client column.
                return string.Format("$find('{0}').get_columns()[{1}]",
                    this.Parent<RadTreeList>().ID,
                        this.CellIndex);
            }
        }

        public int ColumnIndex
        {
            get { return CallMethod<int>("get_index()"); }
        }

        public int ColumnWidth
        {
            get { return CallMethod<int>("get_width()"); }
        }

        public bool Resizable
        {
            get { return CallMethod<bool>("get_resizable()"); }
        }

        public bool Reorderable
        {
            get { return CallMethod<bool>("get_reorderable()"); }
        }

        public string UniqueName
        {
            get { return CallMethod<string>("get_uniqueName()"); }
        }

        public TreeListColumnSortOrderType SortOrder
        {
            get
            {
                // The cell is refreshed before the sort element fields are read.
                this.Refresh();

                #region validation
                // When there is no sort input but there is a sort anchor, the anchor is stored in
                // `inputSort`. A later `Sort()` call then clicks the anchor through the same path.
                if (this.inputSort == null)
                {
                    if (this.inputSortAnchor == null)
                    {
                        return TreeListColumnSortOrderType.None;
                    }
                    else
                    {
                        this.inputSort = this.inputSortAnchor;
                    }
                }
                #endregion

                string cssClass = this.inputSort.CssClassAttributeValue;

                // Only the end of the class is checked, so "rtlSort rtlSortDesc" gives
                // `Descending`. A class with any other ending throws instead of returning `None`.
                if (cssClass.EndsWith("rtlSortAsc"))
                {
                    return TreeListColumnSortOrderType.Ascending;
                }
                else if (cssClass.EndsWith("rtlSortDesc"))
                {
                    return TreeListColumnSortOrderType.Descending;
                }
                else
                {
                    throw new InvalidOperationException("Unrecognized CssClass '" +
                        cssClass + "'!");
                }
            }
        }

        #endregion

        #region Methods

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // A header with no child nodes skips every search, so all four fields stay null.
                if (this.ValidateControl() && this.BaseElement.ChildNodes.Count > 0)
                {
                    this.inputSort = this.Find.ByCustom(delegate(Element button)
                    {
                        // The input and the anchor are searched for separately, and both must have
                        // a class containing `rtlSort`.
                        return (button.ElementType == ElementType.Input &&
                            button.CssClassAttributeValue.Contains("rtlSort"));
                    });

                    this.inputSortAnchor = this.Find.ByCustom(delegate(Element button)
                    {
                        return (button.ElementType == ElementType.Anchor &&
                            button.CssClassAttributeValue.Contains("rtlSort"));
                    });

                    this.clientSelectCheckBox = this.Find.ByAttributes<HtmlInputCheckBox>(
                            new string[] { "id=~_columnSelectCheckBox" });

                    this.insertRootItemButton = this.Find.ByAttributes(
                            new string[] { "id=~InsertButton" });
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

        public void Sort()
        {
            if (this.inputSort == null)
            {
                // With no sort input, the first child is clicked unless its class contains
                // `rtlAdd`. In that case the first child is the add control, so the method throws
                // instead.
                if (this.BaseElement.ChildNodes[0].CssClassAttributeValue.Contains("rtlAdd") == false)
                {
                    HtmlControl anchor = CommonHelper.GetControl(this.BaseElement.ChildNodes[0]);
                    anchor.Click();
                    return;
                }

                throw new InvalidOperationException("Cannot locate sort icon for this column!");
            }

            CommonHelper.GetControl(this.inputSort).Click();
        }

        public void InsertRootItem()
        {
            if (this.insertRootItemButton != null)
            {
                // Prefers a control wrapper from `CommonHelper`; otherwise it uses a mouse click
                // on the `HtmlButton` wrapper when there is one.
                if (CommonHelper.GetControl(this.insertRootItemButton) != null)
                {
                    CommonHelper.GetControl(this.insertRootItemButton).Click();
                }
                else if (insertRootItemButton.As<HtmlButton>() != null)
                {
                    insertRootItemButton.As<HtmlButton>().MouseClick();
                }
            }
            else
            {
                throw new InvalidOperationException("Locate insert button!");
            }
        }

        public void ClientSelectCheckBoxClick()
        {
            if (this.clientSelectCheckBox == null)
            {
                throw new InvalidOperationException("TreeList client select check box is not available!");
            }

            this.clientSelectCheckBox.Click();

            // Refreshes the header after the click so it reflects the new state.
            this.Refresh();
        }

        /// <summary>
        /// Reorder a TreeList column by using the coordinates of another TreeList column passed as a parameter.
        /// </summary>
        /// <param name="targetHeader"></param>
        public void Reorder(HtmlControl targetHeader)
        {
            Rectangle headerRec = targetHeader.GetRectangle();
            // The drop point is the horizontal middle of the target, 2 pixels below its top. A
            // target at Left 100 with width 80 gives X = 140 and Y = Top + 2.
            Point point = headerRec.Location;
            int recWidth = headerRec.Right - headerRec.Left;
            int mid = recWidth / 2;
            this.DragTo(new Point(point.X + mid, point.Y + 2));
        }

        /// <summary>
        /// Reorder a TreeList column by using the column name passed as a parameter.
        /// </summary>
        /// <param name="headerName"></param>
        public void Reorder(string headerName)
        {
            // The whole parent tree list is searched by unique name. If nothing matches, the name
            // is tried again without spaces, so "Last Name" matches "LastName". If neither form
            // matches, an `ArgumentException` is thrown.
            TreeListHeaderCell header = this.Parent<RadTreeList>().Find.ByCustom<TreeListHeaderCell>(delegate(TreeListHeaderCell cell)
                {
                    return cell.UniqueName.Equals(headerName);
                });

            if (header == null)
            {
                header = this.Parent<RadTreeList>().Find.ByCustom<TreeListHeaderCell>(delegate(TreeListHeaderCell cell)
                {
                    return cell.UniqueName.Equals(headerName.Replace(" ", string.Empty));
                });

                if (header == null)
                {
                    throw new ArgumentException("A column with name '" + headerName + "' does not exist!");
                }
            }

            this.Reorder(header);
        }

        public void Resize(int colWidth)
        {
            // The width is written straight into the script, so 120 runs "resize(120)" on the
            // client column.
            this.CallMethod("resize(" + colWidth + ")");
        }

        #region Helper Methods

        private void InitializeHeaderCellLocator()
        {
            cellLocator = new HtmlFindExpression("tagname=th");
            // Unlike the data cell, this needs a `tr` whose class is `rtlHeader` using `=` rather
            // than the contains test `=~`, with -1 given as the hierarchy depth.
            HierarchyConstraint hierConstraint = new HierarchyConstraint(
            new HtmlFindExpression(new string[] { "class=rtlHeader", "tagname=tr" }), -1);
            this.cellLocator.AddHierarchyConstraint(hierConstraint);
        }
        #endregion

        #endregion
    }
}
