using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// Represents a wrapper for the RadComboBox HTML control.
    /// </summary>
    public class RadComboBoxHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadComboBoxHtmlControl"/> class.
        /// </summary>
        /// <param name="element">
        /// The <see cref="Element"/> object that will be used to wrap the combo box HTML element.
        /// </param>
        public RadComboBoxHtmlControl(Element element)
            : base(element)
        {
            // Both constructors set the same locator, so a wrapper found by search and one built
            // around an element match the same way.
            this.InitializeComboBoxLocator();
        }

        public RadComboBoxHtmlControl()
        {
            this.InitializeComboBoxLocator();
        }

        /// <summary>
        /// Built once per instance and returned as is by Locator.
        /// </summary>
        private FindParam slocator;
        public override FindParam Locator
        {
            get { return this.slocator; }
        }

        public override string ClientSideLocator
        {
            // Client-side script reaches the control through $find with its ID, not through the
            // DOM element.
            get { return string.Format("$find('{0}')", this.ID); }
        }

        /// <summary>
        /// Gets or sets the text in the text-box of the combo box.
        /// </summary>
        public string Text
        {
            get { return this.CallMethod<string>("get_text()"); }
            // The value is escaped before it goes inside the single-quoted script argument, so
            // quotes or backslashes in it cannot end the string early.
            set { this.CallMethod(string.Format("set_text('{0}')", EscapeScriptString(value))); }
        }

        /// <summary>
        /// Gets the text of the last word of the text that have already been typed in the text-box of the combo box.
        /// </summary>
        public string LastWord
        {
            get { return this.CallMethod<string>("get_lastWord()"); }
        }

        /// <summary>
        /// Gets or sets the empty message shown in the text-box of the combo box control when it is empty.
        /// </summary>
        public string EmptyMessage
        {
            get { return this.CallMethod<string>("get_emptyMessage()"); }
            set { this.CallMethod(string.Format("set_emptyMessage('{0}')", EscapeScriptString(value))); }
        }

        /// <summary>
        /// Gets or sets the value of the hidden field used by the combo box control.
        /// </summary>
        public string ComboBoxValue
        {
            get { return this.CallMethod<string>("get_value()"); }
            set { this.CallMethod(string.Format("set_value('{0}')", EscapeScriptString(value))); }
        }

        /// <summary>
        /// Gets a bool value indicating whether the drop-down of the combo box is visible.
        /// </summary>
        public bool DropDownVisible
        {
            get { return this.CallMethod<bool>("get_dropDownVisible()"); }
        }
        
        /// <summary>
        /// Gets a bool value indicating whether the combo box is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return this.CallMethod<bool>("get_enabled()"); }
        }

        /// <summary>
        /// Gets a value that indicates the combo box's currently selected item index. If no item is selected then returns -1.
        /// </summary>
        public int SelectedIndex
        {
            // The -1 default matches the documented "no item selected" result.
            get { return this.CallMethod<int>("get_selectedIndex()", -1); }
        }

        public int ElementOffsetWidth
        {
            get { return this.CallMethod<int>("get_element().offsetWidth"); }
        }

        /// <summary>
        /// Returns all the <see cref="RadComboBoxItemHtmlControl"/> objects added to the combo box as a List&lt;RadComboBoxItemHtmlControl&gt;.
        /// </summary>
        public IList<RadComboBoxItemHtmlControl> Items
        {
            // The items live in a separate div whose ID is this control's ID plus "_DropDown". It
            // is looked up from the enclosing form, not inside the combo box element. For example,
            // ID "cb1" gives "cb1_DropDown".
            get
            {
                string dropDownID = this.ID + "_DropDown";
                // Find.ById may return null when the drop-down div is not on the page.
                HtmlDiv div = Parent<HtmlForm>().Find.ById<HtmlDiv>(dropDownID);
                
                // A new list is built on every read, so changes to it do not reach the page.
                List<RadComboBoxItemHtmlControl> comboItems = new List<RadComboBoxItemHtmlControl>(
                   div.Find.AllControls<RadComboBoxItemHtmlControl>());

                return comboItems;
            }
        }

        /// <summary>
        /// Assigns the element to the current control being wrapped.
        /// </summary>
        /// <param name="e">
        /// The existing element that this control wrapper should wrap.
        /// </param>
        public override void AssignElement(Element e)
        {
            // The element is checked right after it is assigned, so a wrong element is caught at
            // wrap time and not on first use.
            base.AssignElement(e);
            ValidateControl();
        }

        /// <summary>
        /// Returns an object of <see cref="RadAssertString"/> class allowing the user to create advanced string type assertions.
        /// </summary>
        /// <returns>An instance of the <see cref="RadAssertString"/> class with this control's attributes.</returns>
        public Common.RadAssertString AssertString()
        {
            return new Common.RadAssertString(this);
        }

        /// <summary>
        /// Displays the drop-down of the combo box if the drop-down is not already visible.
        /// </summary>
        public void ShowDropDown()
        {
            // The visibility check keeps a second call from acting on a drop-down that is already
            // open.
            if (!this.DropDownVisible)
            {
                this.CallMethod("showDropDown()");
            }
        }

        /// <summary>
        /// Hides the drop-down of the combo box if the drop-down is visible.
        /// </summary>
        public void HideDropDown()
        {
            // Only calls the client method while the drop-down is shown.
            if (this.DropDownVisible)
            {
                this.CallMethod("hideDropDown()");
            }
        }

        /// <summary>
        /// Toggle the combo box drop-down's visibilty from invisible to visible and vice versa.
        /// </summary>
        public void ToggleDropDown()
        {
            // Unlike ShowDropDown and HideDropDown, this does not look at the current state first.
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
        /// Clears the items of the combo box.
        /// </summary>
        public void ClearItems()
        {
            this.CallMethod("clearItems()");
        }

        /// <summary>
        /// Clears the selection of the combo box.
        /// </summary>
        public void ClearSelection()
        {
            this.CallMethod("clearSelection()");
        }

        /// <summary>
        /// Returns the first item matching the <paramref name="predicate"/> param.
        /// </summary>
        /// <param name="predicate">
        /// The condition the <see cref="RadComboBoxItemHtmlControl"/> item to Find must meet.
        /// </param>
        /// <returns>
        /// The first matching item if found, otherwise null is returned.
        /// </returns>
        public RadComboBoxItemHtmlControl FindItem(Predicate<RadComboBoxItemHtmlControl> predicate)
        {
            // Searches the items read from the drop-down div, the same elements as Items.
            return this.Items.FirstOrDefault(item => predicate(item));
        }

        public RadComboBoxItemHtmlControl FindItemByText(string itemText)
        {
            // Uses exact, case-sensitive text equality.
            return this.FindItem(item => item.Text == itemText);
        }

        public RadComboBoxItemHtmlControl FindItemByValue(string itemValue)
        {
            return this.FindItem(item => item.ItemValue == itemValue);
        }

        /// <summary>
        /// Sets the text of the combo box and then shows the drop down.
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            // Uses double quotes in the script. EscapeScriptString escapes both quote kinds, so
            // either delimiter is safe. The drop-down is opened after the text is set, whatever
            // its state was.
            this.CallMethod(string.Format("set_text(\"{0}\")", EscapeScriptString(text)));
            this.CallMethod("showDropDown()");
        }

        private void InitializeComboBoxLocator()
        {
            // Matches div elements whose class attribute contains "RadComboBox RadComboBox".
            this.slocator = new FindParam(
                  new string[] { @"class=~RadComboBox RadComboBox" });
            this.slocator.TagName = "div";
        }

        private static string EscapeScriptString(string value)
        {
            // Null becomes an empty string, so setters pass '' to the client instead of failing.
            if (value == null)
            {
                return string.Empty;
            }

            // Backslashes must be doubled first. Otherwise the backslashes added for the quotes
            // would be doubled again. For example, a'b becomes a\'b.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
        }
    }
}
