using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a list box div. Button properties search inside it on every access, while the item
    /// list is cached until a new element is assigned.
    /// </summary>
    public class RadListBox : HtmlContainerControl
    {
        HtmlFindExpression expressionList;
        IList<RadListBoxItem> itemsList;

        #region Constructors

        /// <summary>
        /// Do not use.
        /// </summary>
        public RadListBox(Element element)
            : base(element)
        {
            InitializeListBoxLocator();
        }

        /// <summary>
        /// Constructor to be used by the user.
        /// </summary>
        public RadListBox()
            : base()
        {
            InitializeListBoxLocator();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Get the JavaScript Find Expression that allows direct access to this artifact Javascript object.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the position of the transfer buttons.
        /// </summary>                
        public ListBoxButtonPosition ButtonPosition
        {
            get
            {
                // The button position is derived only from CSS class names. The first name
                // matched, in the order Bottom, Top, Right, Left, wins, and NotSet is returned
                // when none is present.
                string className = this.CssClass;
                ListBoxButtonPosition position = ListBoxButtonPosition.NotSet;

                if (className.Contains("ButtonAreaBottom"))
                {
                    position = ListBoxButtonPosition.Bottom;
                }
                else if (className.Contains("ButtonAreaTop"))
                {
                    position = ListBoxButtonPosition.Top;
                }
                else if (className.Contains("ButtonAreaRight"))
                {
                    position = ListBoxButtonPosition.Right;
                }
                else if (className.Contains("ButtonAreaLeft"))
                {
                    position = ListBoxButtonPosition.Left;
                }

                return position;
            }
        }

        /// <summary>
        /// Gets the value that indicates whether items are transferred on double click.
        /// </summary>
        /// <returns>
        ///     A value that indicates whether items are transferred on double click.
        /// </returns>
        public bool AllowTransferOnDoubleClick
        {
            get
            {
                return this.CallMethod<bool>("_allowTransferOnDblClick");
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the list box control is enabled.
        /// </summary>
        /// <returns>
        ///     A value that indicates whether the list box control is enabled.
        ///     true = The control is enabled | false = The control is not enabled.
        /// </returns>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadListBox automatically posts back to the server when the user selects an item.
        /// </summary>
        /// <returns>
        ///     A value that indicates whether the RadListBox automatically posts back to the server when the user selects an item.
        /// </returns>
        public bool AutoPostBack
        {
            get
            {
                return this.CallMethod<bool>("get_autoPostBack()");
            }
        }

        /// <summary>
        /// Gets the zero-based index of the currently selected item.
        /// </summary>
        /// <returns>
        ///     A zero-based index of the currently selected item
        /// </returns>
        public int SelectedIndex
        {
            get
            {
                // When the client call yields no value, -1 is returned.
                return this.CallMethod<int>("get_selectedIndex()", -1);
            }
        }

        /// <summary>
        /// Gets the width of the list box from client side.
        /// </summary>
        /// <returns>
        ///     A value of the list box width.
        /// </returns>
        public int ElementOffsetWidth
        {
            get
            {
                return this.CallMethod<int>("get_element().offsetWidth");
            }
        }

        /// <summary>
        /// Gets all items in the list box.
        /// </summary>
        /// <returns>
        ///     Items in the list box.
        /// </returns>
        public IList<RadListBoxItem> Items
        {
            get 
            {
                // The items are found once and then reused. Items added or removed on the page
                // afterwards are not reflected until AssignElement resets the cache.
                if (null == itemsList)
                {
                    itemsList = new List<RadListBoxItem>(this.Find.AllControls<RadListBoxItem>());
                }

                return itemsList;
            }        
        }

        /// <summary>
        /// Gets all selected items from the list box.
        /// </summary>
        /// <returns>
        ///     Selected items
        /// </returns>
        public IList<RadListBoxItem> SelectedItems
        {
            get
            {
                // Unlike Items, this runs a fresh search each time, so it reflects the current
                // selection state.
                return this.FindItems(item => item.Selected);
            }
        }

        /// <summary>
        /// Gets all "checked" items from the list box.
        /// </summary>
        /// <returns>
        ///     Checked items.
        /// </returns>
        public IList<RadListBoxItem> CheckedItems
        {
            get
            {
                return this.FindItems(item => item.Checked);
            }
        }

        /// <summary>
        /// Gets the value that indicates whether a check box is enabled.
        /// </summary>
        /// <returns>
        ///     A value that indicates whether a check box is enabled.
        ///     true = Enabled | false = Not enabled.
        /// </returns>
        public bool CheckBoxesEnabled
        {
            get
            {
                return this.CallMethod<bool>("_checkBoxes");
            }
        }

        /// <summary>
        /// Gets the "Move Up" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Move Up" HTML anchor element.
        /// </value>
        public HtmlAnchor MoveUpButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbMoveUp" });
            }
        }

        /// <summary>
        /// Gets the "Move Down" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Move Down" HTML anchor element.
        /// </value>
        public HtmlAnchor MoveDownButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbMoveDown" });
            }
        }

        /// <summary>
        /// Gets the "Delete" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Delete" HTML anchor element.
        /// </value>
        public HtmlAnchor DeleteButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbDelete" });
            }
        }

        /// <summary>
        /// Gets the "Transfer from" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Transfer from" HTML anchor element.
        /// </value>
        public HtmlAnchor TransferFromButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbTransferFrom" });
            }
        }

        /// <summary>
        /// Gets the "Transfer to" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Transfer to" HTML anchor element.
        /// </value>
        public HtmlAnchor TransferToButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbTransferTo" });
            }
        }

        /// <summary>
        /// Gets the "Transfer all" from "From box" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Transfer all" from "From box" HTML anchor element.
        /// </value>
        public HtmlAnchor TransferAllFromButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbTransferAllFrom" });
            }
        }

        /// <summary>
        /// Gets the "Transfer all" from "To box" HTML anchor.
        /// </summary>
        /// <value>
        ///     A instance of the "Transfer all" from "To box" HTML anchor element.
        /// </value>
        public HtmlAnchor TransferAllToButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlAnchor>(new string[] { "class=~rlbTransferAllTo" });
            }
        }
        #endregion

        /// <summary>
        /// Find items by the predicate expression.
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        public IList<RadListBoxItem> FindItems(System.Predicate<RadListBoxItem> predicate)
        {
            // Each predicate call reads client state, so the cost grows with the number of items.
            return new List<RadListBoxItem>(this.Find.AllByCustom<RadListBoxItem>(predicate));
        }

        #region Helper Methods
  
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Clearing the cache makes the next Items read search again within the newly assigned
            // element.
            itemsList = null;
        }

        /// <summary>
        /// Moves an item one position up in the list box.
        /// </summary>
        public void MoveUp()
        {
            // The click acts on the button found by class; if no button matches, the click fails.
            this.MoveUpButton.Click();
        }

        /// <summary>
        /// Moves an item one position down in the list box.
        /// </summary>
        public void MoveDown()
        {
            this.MoveDownButton.Click();
        }

        /// <summary>
        /// Delete an item from list box.
        /// </summary>
        public void Delete()
        {
            this.DeleteButton.Click();
        }

        /// <summary>
        /// Transfer focused item from one list box to another.
        /// </summary>
        public void TransferFrom()
        {
            this.TransferFromButton.Click();
        }

        /// <summary>
        /// Transfer focused item from one list box to another.
        /// </summary>
        public void TransferTo()
        {
            this.TransferToButton.Click();
        }

        /// <summary>
        /// Transfer all items from one list box to another.
        /// </summary>
        public void TransferAllFrom()
        {
            this.TransferAllFromButton.Click();
        }

        /// <summary>
        /// Transfer all items from one list box to another.
        /// </summary>
        public void TransferAllTo()
        {
            this.TransferAllToButton.Click();
        }
        
        /// <summary>
        /// Initializes a new instance of the RadControlAssert class.
        /// </summary>
        /// <returns>
        /// RadControlAssert control.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        private void InitializeListBoxLocator()
        {
            // The pattern matches by partial class, so any div whose class contains "RadListBox
            // RadListBox" qualifies.
            this.expressionList = new HtmlFindExpression(new string[] { "class=~RadListBox RadListBox", "TagName=div" });
        }
    }
}
