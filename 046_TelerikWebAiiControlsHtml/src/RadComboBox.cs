namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on a RadComboBox.
    /// </summary>
    public class RadComboBox : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private bool simpleRendering;
        private IList<RadComboBoxItem> itemsList;
        private List<RadComboBoxItem> visibleItemsList;

        /// <summary>
        /// Wraps a element as a HtmlControl.
        /// </summary>
        /// <param name="element">The HtmlElement reference to turn to a HtmlControl class.</param>
        public RadComboBox(Element element)
            : base(element)
        {
            // Initialize the control expression.
            this.InitializeComboBoxLocator();
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RadComboBox()
        {
            // Initialize the control expression.
            this.InitializeComboBoxLocator();
        }

        #region Public interface

        /// <summary>
        /// Gets the custom find locator expression for this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        /// <summary>
        /// Gets the client-side locator for this control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }

            set
            {
                this.CallMethod<string>(string.Format("set_text('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets the word typed at the end.
        /// </summary>
        /// <value>The last typed word</value>
        public string LastWord
        {
            get
            {
                return this.CallMethod<string>("get_lastWord()");
            }
        }

        /// <summary>
        /// Gets or sets the empty message.
        /// </summary>
        /// <value>The empty message.</value>
        public string EmptyMessage
        {
            get
            {
                return this.CallMethod<string>("get_emptyMessage()");
            }

            set
            {
                this.CallMethod<string>(string.Format("set_emptyMessage('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets or sets the combo box value.
        /// </summary>
        /// <value>The combo box value.</value>
        public string ComboBoxValue
        {
            get
            {
                return this.CallMethod<string>("get_value()");
            }

            set
            {
                this.CallMethod<string>(string.Format("set_value('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets a value indicating whether drop down is visible.
        /// </summary>
        /// <value><c>true</c> if drop down is visible; otherwise, <c>false</c>.</value>
        public bool DropDownVisible
        {
            get
            {
                return this.CallMethod<bool>("get_dropDownVisible()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has simple rendering.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has simple rendering; otherwise, <c>false</c>.
        /// </value>
        [Obsolete]
        public bool SimpleRendering
        {
            get
            {
                try
                {
                    this.simpleRendering = this.CallMethod<bool>("get_simpleRendering()");
                }
                catch (Exception ex)
                {
                    // Only a failing client call, as happens when the getter does not exist, is
                    // reported as false. Any other exception propagates.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return false;
                    }
                    else
                    {
                        throw ex;
                    }
                }

                return this.simpleRendering;
            }
        }

        /// <summary>
        /// Gets a value indicating what is the render mode of the control.
        /// </summary>
        /// <value>
        ///     Value if type Telerik.Web.UI.RenderMode
        /// </value>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Old versions of the control do not contain the function,
                    // so the catch statement should prevent an exception and return
                    // the default render mode which is classic
                    int rendermode = this.CallMethod<int>("_renderMode");

                    // return classic render mode as the default one
                    RenderMode mode = RenderMode.Classic;

                    // enum actual values are:
                    // RenderMode.Classic = 1; 
                    // RenderMode.Lightweight = 2;
                    // RenderMode.Native = 3;
                    switch (rendermode)
                    {
                        case 1:
                            return RenderMode.Classic;

                        case 2:
                            return RenderMode.Lightweight;

                        case 3:
                            return RenderMode.Native;

                        // An unknown number falls back to Classic.
                        default:
                            return mode;
                    }
                }
                catch (Exception ex)
                {
                    // A failing client call is read as a control without render modes and reported
                    // as Classic.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this RadComboBox is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return this.CallMethod<bool>("get_enabled()"); }
        }

        /// <summary>
        /// Gets the index of the selected item.
        /// </summary>
        /// <value>A zero-based integer indicating what is the currently seclected item index. If -1 is returned, an item is not selected.</value>
        public int SelectedIndex
        {
            get 
            {
                return this.CallMethod<int>("get_selectedIndex()", -1);
            }
        }

        /// <summary>
        /// Gets the offset width of the control.
        /// </summary>
        /// <value>The width of the element offset.</value>
        public int ElementOffsetWidth
        {
            get
            {
                return this.CallMethod<int>("get_element().offsetWidth");
            }
        }

        /// <summary>
        /// Gets a value indicating whether filter is enabled.
        /// </summary>
        /// <value><c>true</c> if filter is enabled; otherwise, <c>false</c>.</value>
        public bool FilterEnabled
        {
            get
            {
                // The client returns "0" when filtering is off. Any other value counts as enabled.
                return this.CallMethod<string>("get_filter()") != "0";
            }
        }

        /// <summary>
        /// Gets the item collection.
        /// </summary>
        /// <value>The item collection.</value>
        public IList<RadComboBoxItem> Items
        {
            get 
            {
                // Items are collected once from the drop-down div and cached until AssignElement
                // runs again. Items added on the page later are not included until then.
                if (this.itemsList == null)
                {
                    this.itemsList = new List<RadComboBoxItem>(this.DropDownDiv.Find.AllControls<RadComboBoxItem>());
                }

                return this.itemsList;
            }
        }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        /// <value>The number of items.</value>
        public int ItemCount
        {
            get
            {
                return this.CallMethod<int>("get_items().get_count()");
            }
        }

        /// <summary>
        /// Gets the only interactable items collection.
        /// </summary>
        /// <value>The visible item collection.</value>
        public IList<RadComboBoxItem> VisibleItems
        {
            get           
            {
                // If the filter is off, there is nothing to do
                if(this.FilterEnabled)
                {
                    // Take the actual count in case the items are removed 
                    // after the collection is created
                    this.OwnerBrowser.RefreshDomTree();

                    // Rebuild from the drop-down so items shown again by a new filter are included
                    this.visibleItemsList = new List<RadComboBoxItem>(this.DropDownDiv.Find.AllControls<RadComboBoxItem>());

                    // Remove the items that are not visible
                    this.visibleItemsList.RemoveAll(item => !item.Visible);
                }
                else if (this.visibleItemsList == null)
                {
                    // Uses a cache separate from Items, so removing entries here leaves Items
                    // unchanged.
                    this.visibleItemsList = new List<RadComboBoxItem>(this.DropDownDiv.Find.AllControls<RadComboBoxItem>());
                }

                return this.visibleItemsList;
            }
        }

        /// <summary>
        /// Gets the checked items only.
        /// </summary>
        /// <value>The checked item collection.</value>
        public IList<RadComboBoxItem> CheckedItems
        {
            get
            {
                // Queries the DOM on each call, so the result reflects the current checked state.
                return new List<RadComboBoxItem>(this.FindItems(item => item.Checked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether check boxes are enabled.
        /// </summary>
        /// <value><c>true</c> if check boxes are enabled; otherwise, <c>false</c>.</value>
        public bool CheckBoxesEnabled
        {
            get
            {
                return this.CallMethod<bool>("_checkBoxes");
            }
        }

        /// <summary>
        /// Gets the dropDown of the combobox.
        /// </summary>
        public HtmlDiv DropDownDiv
        {
            get
            {
                // The div will have each item that has to be displayed.
                var dropDownId = ID + "_DropDown";

                // Use the parent element to find the data list as sibling
                return this.Parent<HtmlForm>().Find.ById<HtmlDiv>(dropDownId);
            }
        }

        /// <summary>
        /// Gets the dropDown width.
        /// </summary>
        public int DropDownWidth
        {
            get
            {
                // Reads a client field, not a getter.
                return this.CallMethod<int>("_childListElement.clientWidth");
            }
        }
        #endregion  

        #region Overrides
        /// <summary>
        /// Assigns the specific element reference to this object.
        /// </summary>
        /// <param name="e">The element reference.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Clears both caches only when the new element validates.
            if (this.ValidateControl())
            {
                // Reset the current items on reassignment
                this.itemsList = null;
                this.visibleItemsList = null;
            }
        }

        #endregion

        #region ControlAssert
        /// <summary>
        /// ControlAssert object that provides assertion methods for this control.
        /// </summary>
        /// <returns>The RadControlAssert object.</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Shows the drop down.
        /// </summary>
        public void ShowDropDown()
        {
            // Skips the client call when the drop-down is already open, so calling this twice does
            // not close it.
            if (!this.DropDownVisible)
            {
                this.CallMethod("showDropDown()");
            }
        }

        /// <summary>
        /// Hides the drop down.
        /// </summary>
        public void HideDropDown()
        {
            // Skips the client call when the drop-down is already hidden.
            if (this.DropDownVisible)
            {
                this.CallMethod("hideDropDown()");
            }
        }

        /// <summary>
        /// Toggles the drop down.
        /// </summary>
        public void ToggleDropDown()
        {
            // Toggles without checking the state, so the result depends on the current visibility.
            this.CallMethod("toggleDropDown()");
        }

        /// <summary>
        /// Enables the combo box.
        /// </summary>
        public void Enable()
        {
            this.CallMethod("enable()");
        }

        /// <summary>
        /// Disables the combo box.
        /// </summary>
        public void Disable()
        {
            this.CallMethod("disable()");
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        public void ClearItems()
        {
            this.CallMethod("clearItems()");
        }

        /// <summary>
        /// Sets selection to empty text.
        /// </summary>
        public void ClearSelection()
        {
            this.CallMethod("clearSelection()");
        }

        /// <summary>
        /// Find the is by its text and select it.
        /// </summary>
        /// <param name="itemText">The requested item text value.</param>
        public void SelectItemByText(string itemText)
        {
            RadComboBoxItem item = this.FindItemByText(itemText);

            // Reached only if the lookup returns null. Lookup failures inside it may throw on
            // their own first.
            if (item == null)
            {
                throw new ArgumentException("Unable to find item by text '" + itemText + "'!");
            }

            item.Select();
        }

        /// <summary>
        /// Find the is by its value and select it.
        /// </summary>
        /// <param name="itemValue">The requested item value.</param>
        public void SelectItemByValue(string itemValue)
        {
            RadComboBoxItem item = this.FindItemByValue(itemValue);

            if (item == null)
            {
                throw new ArgumentException("Unable to find item by value '" + itemValue + "'!");
            }

            item.Select();
        }

        /// <summary>
        /// Find the is by its index and select it.
        /// </summary>
        /// <param name="itemIndex">The zero-based integer containing the requested item location.</param>
        public void SelectItemByIndex(int itemIndex)
        {
            RadComboBoxItem item = this.FindItemByIndex(itemIndex);
            
            if (item == null)
            {
                throw new ArgumentException("Unable to find item by index '" + itemIndex.ToString() + "'!");
            }

            item.Select();
        }

        /// <summary>
        /// Finds an item that matches the provided lambda expression.
        /// </summary>
        /// <param name="predicate">The predicate refering the requested item.</param>
        /// <returns>A RadComboBoxItem or null otherwise.</returns>
        public RadComboBoxItem FindItem(Predicate<RadComboBoxItem> predicate)
        {
            // Searches the drop-down div directly rather than the cached Items.
            return this.DropDownDiv.Find.ByCustom<RadComboBoxItem>(predicate);
        }

        /// <summary>
        /// Finds the items that match the provided lambda expression.
        /// </summary>
        /// <param name="predicate">A predicate that expresses the desired item.</param>
        /// <returns>A collection of RadComboBox items or empty collection otherwise.</returns>
        public IList<RadComboBoxItem> FindItems(Predicate<RadComboBoxItem> predicate)
        {
            return new List<RadComboBoxItem>(this.DropDownDiv.Find.AllByCustom<RadComboBoxItem>(predicate));
        }
        
        /// <summary>
        /// Finds an item by text.
        /// </summary>
        /// <param name="itemText">The item text.</param>
        /// <returns>A RadComboBoxItem or an exception if not found.</returns>
        public RadComboBoxItem FindItemByText(string itemText)
        {
            int itemIndex = this.FindItemIndexByText(itemText);
            // The client index is used against the cached Items list. The two must be in the same
            // order for this to return the right item.
            return this.Items[itemIndex];
        }

        /// <summary>
        /// Finds item by its value.
        /// </summary>
        /// <param name="itemValue">The item value.</param>
        /// <returns>A RadComboBoxItem or an exception if not found.</returns>
        public RadComboBoxItem FindItemByValue(string itemValue)
        {
            int itemIndex = this.FindItemIndexByValue(itemValue);
            return this.Items[itemIndex];
        }

        /// <summary>
        /// Finds an item by its index.
        /// </summary>
        /// <param name="itemIndex">The item index.</param>
        /// <returns>An item from the collection.</returns>
        public RadComboBoxItem FindItemByIndex(int itemIndex)
        {
            // Throws ArgumentOutOfRangeException for an index outside the cached list. A negative
            // index is not treated as "none".
            return this.Items[itemIndex];
        }

        /// <summary>
        /// Finds an item index by its value.
        /// </summary>
        /// <param name="itemValue">The value for the item.</param>
        /// <returns>The integer value of the index.</returns>
        public int FindItemIndexByValue(string itemValue)
        {
            // The value is escaped before it is embedded in the quoted script argument.
            return this.CallMethod<int>(string.Format("findItemByValue('{0}').get_index()", EscapeScriptString(itemValue)));
        }

        /// <summary>
        /// Finds an item index by its text.
        /// </summary>
        /// <param name="itemText">The item text.</param>
        /// <returns>The integer value of the index.</returns>
        public int FindItemIndexByText(string itemText)
        {
            return this.CallMethod<int>(string.Format("findItemByText('{0}').get_index()", EscapeScriptString(itemText)));
        }
        
        ///<overloads>
        /// <summary>
        /// Sets the text value to the combo box writes the text into the item.
        /// </summary>
        /// </overloads>
        /// <param name="text">The text to append to the combo box.</param>
        /// <param name="scrollToVisibleType">Scroll element to visible using the specified method.</param>
        public void SetText(string text, ScrollToVisibleType scrollToVisibleType = default(ScrollToVisibleType))
        {
            // The default typing delay is 100 between characters.
            this.SetText(text, 100, scrollToVisibleType);
        }

        /// <param name="text">The text to append to the combo box.</param>
        /// <param name="typeSpeed">The delay intervals between characters.</param>
        public void SetText(string text, int typeSpeed, ScrollToVisibleType scrollToVisibleType = default(ScrollToVisibleType))
        {
            // The control is scrolled into view, the browser window focused and the box clicked
            // before typing. This ensures the keystrokes go to this input through the desktop
            // keyboard.
            this.ScrollToVisible(scrollToVisibleType);
            this.OwnerBrowser.Window.SetFocus();
            this.MouseClick(MouseClickType.LeftClick);
            this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(text, typeSpeed);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the locator expression.
        /// </summary>
        private void InitializeComboBoxLocator()
        {
            // Matches divs whose class contains "RadComboBox RadComboBox".
            this.expressionList = new HtmlFindExpression("class=~RadComboBox RadComboBox", "TagName=div");
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted script string.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            // Backslashes are escaped before quotes so the added escapes stay single. A null value
            // stays null.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        #endregion
    }
}
