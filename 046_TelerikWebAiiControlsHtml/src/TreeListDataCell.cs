/*
 * Wraps one `td` of the tree list as a test control and clicks the buttons inside it.
 * `AssignElement` searches the cell once for an expand/collapse element, a client select checkbox
 * and the edit, delete and insert buttons, and keeps what it finds in fields. The `Can*`
 * properties and the `*Click` methods only read those fields. A field stays null until an element
 * is assigned, and a button that was not present at assignment time stays null until the next
 * assignment. Each click method throws `InvalidOperationException` when its field is null.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Control object that represents RadTreeList cell.
    /// </summary>
    public class TreeListDataCell : HtmlTableCell
    {
        #region Fields

        HtmlFindExpression cellLocator;

        HtmlInputCheckBox clientSelectCheckBox;

        Element expandCollapseButton;
        Element liteExpandCollapseButton;
        Element editButton;
        Element editCommandButton;
        Element deleteButton;
        Element deleteCommandButton;
        Element addButton;
        #endregion

        #region Constructor

        public TreeListDataCell()
        {
            this.InitializeCellLocator();
        }

        public TreeListDataCell(Element element)
            : base(element)
        {
            this.InitializeCellLocator();
        }

        #endregion

        #region Properties

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.cellLocator;
            }
        }

        public string CellText
        {
            get
            {
                // If the text is exactly "&nbsp;", an empty string is returned. Otherwise each
                // entity becomes a space and the result is trimmed, so "&nbsp;Name " gives "Name".
                string text = this.BaseElement.GetPreservedInnerText(true);

                if (!"&nbsp;".Equals(text))
                {
                    return text.Replace("&nbsp;", " ").Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public int ParentItemIndex
        {
            // Uses the row index of the containing `HtmlTableRow`, not the cell's own position.
            get { return this.Parent<HtmlTableRow>().RowIndex; }
        }

        public bool CanExpandCollapseItem
        {
            get { return (this.expandCollapseButton != null); }
        }

        [Obsolete("This method is obsolete. Use CanExpandCollapseItem instead.")]
        public bool CanLiteExpandCollapseItem
        {
            // The lite field needs an exact class match, while the main field only needs the class
            // to contain the text. Every lite match is therefore also a main match.
            get { return (this.liteExpandCollapseButton != null); }
        }

        public bool CanEditItem
        {
            get { return (this.editButton != null); }
        }
        #endregion

        #region Methods

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    this.expandCollapseButton = this.Find.ByCustom(delegate(Element button)
                    {
                        // A class such as "rtlExpand rtlOther" matches here but not in the exact
                        // test below.
                        return button.CssClassAttributeValue.Contains("rtlExpand") ||
                            button.CssClassAttributeValue.Contains("rtlCollapse");
                    });

                    this.liteExpandCollapseButton = this.Find.ByCustom(delegate(Element button)
                    {
                        return button.CssClassAttributeValue.Equals("rtlExpand") ||
                            button.CssClassAttributeValue.Equals("rtlCollapse");
                    });

                    this.clientSelectCheckBox = this.Find.ByCustom(delegate(HtmlInputCheckBox input)
                    {
                        // Matches by the end of the checkbox ID with an ordinal comparison, so the
                        // prefix before "_columnSelectCheckBox" can be anything.
                        return input.ID.EndsWith("_columnSelectCheckBox", StringComparison.Ordinal);
                    });

                    // `id=~` matches when the ID contains the text, and the first element found in
                    // the cell is kept.
                    this.editButton = this.Find.ByAttributes(new string[] { "id=~EditButton" });

                    this.editCommandButton = this.Find.ByAttributes(new string[] { "id=~EditCommand" });

                    this.deleteButton = this.Find.ByAttributes(new string[] { "id=~DeleteButton" });

                    this.deleteCommandButton = this.Find.ByAttributes(new string[] { "id=~DeleteCommandColumn" });

                    this.addButton = this.Find.ByAttributes(new string[] { "id=~InsertButton" });
                }
            }
            catch (Exception exception)
            {
                this.AssignFailed(exception);

                throw;
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public void ExpandCollapseButtonClick()
        {
            if (this.expandCollapseButton == null)
            {
                throw new InvalidOperationException("No expand/collapse button found!");
            }
            // A control wrapper is used when `CommonHelper` gives one; otherwise the element is
            // treated as an `HtmlButton` and clicked with the mouse.
            if (CommonHelper.GetControl(this.expandCollapseButton) != null)
            {
                CommonHelper.GetControl(this.expandCollapseButton).Click();
            }
            else
            {
                this.expandCollapseButton.As<HtmlButton>().MouseClick();
            }
        }

        [Obsolete("This method is obsolete. Use ExpandCollapseButtonClick instead.")]
        public void LiteExpandCollapseButtonClick()
        {
            // Unlike the other click methods, this one searches the cell on every call instead of
            // using a field set in `AssignElement`.
            HtmlControl button = this.Find.ByAttributes<HtmlButton>(
                new string[] { "class=~rtlActionButton" });

            if (button == null)
            {
                throw new InvalidOperationException("No expand/collapse lite button found!");
            }

            button.Click();
        }

        public void EditButtonClick()
        {
            if (this.editButton == null)
            {
                throw new InvalidOperationException("The built-in 'Edit' button cannot be located!");
            }
            // The parent table is refreshed only after a wrapper click. A mouse click on the
            // button does not refresh the table.
            if (CommonHelper.GetControl(this.editButton) == null)
            {
                this.editButton.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(this.editButton).Click();
                this.Parent<HtmlTable>().Refresh();
            }

        }

        public void EditCommandButtonClick()
        {
            if (this.editCommandButton == null)
            {
                throw new InvalidOperationException("The built-in 'Edit' button cannot be located!");
            }

            // This button is always clicked through the `HtmlButton` wrapper, and the parent table
            // is then refreshed.
            this.editCommandButton.As<HtmlButton>().Click();
            this.Parent<HtmlTable>().Refresh();
        }

        public void AddButtonClick()
        {
            if (this.addButton == null)
            {
                throw new InvalidOperationException("The built-in 'Edit' button cannot be located!");
            }

            // Works the same way as the edit button: the table is refreshed only when a control
            // wrapper is found and clicked.
            if (CommonHelper.GetControl(this.addButton) == null)
            {
                this.addButton.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(this.addButton).Click();
                this.Parent<HtmlTable>().Refresh();
            }

        }

        public void DeleteCommandButtonClick()
        {
            if (this.deleteCommandButton == null)
            {
                throw new InvalidOperationException("The built-in 'Delete' button cannot be located!");
            }

            // Clicked with the mouse, and nothing is refreshed afterwards.
            this.deleteCommandButton.As<HtmlButton>().MouseClick();
        }

        public void ClientSelectCheckBoxClick()
        {
            if (this.clientSelectCheckBox == null)
            {
                throw new InvalidOperationException("Client select column is not available!");
            }

            this.clientSelectCheckBox.Click();

            // Refreshes the cell after the click so its state is read again from the page.
            this.Refresh();
        }

        #region Helper methods

        private void InitializeCellLocator()
        {
            cellLocator = new HtmlFindExpression("tagname=td");
            // The `td` must sit under an element matched by `class=~rtl` and
            // `class=!rtlCommandCell`, with -1 given as the hierarchy depth.
            HierarchyConstraint hierConstraint = new HierarchyConstraint(
            new HtmlFindExpression(new string[] { "class=~rtl", "class=!rtlCommandCell" }), -1);
            this.cellLocator.AddHierarchyConstraint(hierConstraint);
        }

        #endregion

        #endregion
    }
}
