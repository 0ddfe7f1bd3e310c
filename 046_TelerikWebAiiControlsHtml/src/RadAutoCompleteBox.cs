using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the autocomplete box's outer div. Reads and writes go through the client-side object
    /// found by ID. Typing and removing entries are done with real mouse and keyboard input.
    /// </summary>
    public class RadAutoCompleteBox : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private HtmlAnchor removeTokenLink;
        /// <summary>
        /// Filled only by AssignElement when the element passes validation, so it stays null on a
        /// wrapper that was never assigned.
        /// </summary>
        private IList<HtmlDiv> popups;

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadAutoCompleteBox(Element element) : base(element)
        {
            InitializeAutoCompleteBoxLocator();
        }

        /// <summary>
        /// Generic Contructor
        /// </summary>
        public RadAutoCompleteBox()
        {
            InitializeAutoCompleteBoxLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Script prefix that CallMethod runs against, so "get_text()" is evaluated as
        /// $find('&lt;ID&gt;').get_text().
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// Gets the Text value of the AutoCompleteBox control.
        /// </summary>
        public string Text
        {
            get { return CallMethod<string>("get_text()"); }
        }

        /// <summary>
        /// Gets or Sets the EmptyMessage value of the AutoCompleteBox control.
        /// </summary>
        public string EmptyMessage
        {
            get { return CallMethod<string>("get_emptyMessage()"); }
            // Backslashes are doubled before quotes are escaped so the value stays inside the
            // single-quoted script literal. If the order were reversed, the backslash added for a
            // quote would itself be doubled. For example, a'b becomes a\'b. Null is sent as an
            // empty message.
            set { CallMethod<string>(string.Format("set_emptyMessage('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Returns whether the AutoCompleteBox is a custom entry.
        /// </summary>
        public bool AllowCustomEntry
        {
            get { return CallMethod<bool>("get_allowCustomEntry()"); }
        }

        /// <summary>
        /// Returns whether the AutoCompleteBox is editable.
        /// </summary>
        public bool AllowTokenEditing
        {
            get { return CallMethod<bool>("get_allowTokenEditing()"); }
        }

        /// <summary>
        /// Returns whether the AutoCompleteBox is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        /// <summary>
        /// Returns the number of entries in the AutoCompleteBox.
        /// </summary>
        public int EntryCount
        {
            get { return CallMethod<int>("get_entries().get_count()"); }
        }

        /// <summary>
        /// Returns the popup which is visible at the time.
        /// </summary>
        public HtmlDiv PopupDiv
        {
            get
            {
                // Returns the first popup whose inline display style is not "none". If all popups
                // are hidden, the result is null. Throws if AssignElement never filled the list.
                var popupDivs = popups;
                for (int i = 0; i < popupDivs.Count; i++)
                {
                    if (popupDivs[i].Styles.Get("display") != "none")
                    {
                        return popupDivs[i];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns whether the popup is visible.
        /// </summary>
        public bool PopupVisible
        {
            // Reads the inline display style of the drop-down element. Any value other than
            // "none", including an empty string when no inline style is set, counts as visible.
            get { return CallMethod<string>(string.Format("_dropDown._element.style.display")) != "none"; }
        }

        /// <summary>
        /// Returns the number of items in the dropdown.
        /// </summary>
        public int DropDownItemCount
        {
            get { return CallMethod<int>("_dropDown.get_items().length"); }
        }

        /// <summary>
        /// Returns the input type of the AutoCompleteBox.
        /// </summary>
        public AutoCompleteBoxInputType InputType
        {
            get
            {
                // Client values 0 and 1 map to Token and Text. Any other value falls back to
                // Token.
                var inputType = CallMethod<int>("get_inputType()");
                var type = AutoCompleteBoxInputType.Token;

                switch (inputType)
                {
                    case 0:
                        type = AutoCompleteBoxInputType.Token;
                        break;
                    case 1:
                        type = AutoCompleteBoxInputType.Text;
                        break;
                    default:
                        break;
                }

                return type;
            }
        }

        /// <summary>
        /// Returns the selection mode of the AutoCompleteBox.
        /// </summary>
        public AutoCompleteBoxSelectionMode SelectionMode
        {
            get
            {
                // Reads an internal field rather than a getter. 0 maps to Single, 1 to Multiple,
                // and any other value falls back to Multiple.
                var selectionMode = CallMethod<int>("_textSettings.selectionMode");
                var mode = AutoCompleteBoxSelectionMode.Multiple;

                switch (selectionMode)
                {
                    case 0:
                        mode = AutoCompleteBoxSelectionMode.Single;
                        break;
                    case 1:
                        mode = AutoCompleteBoxSelectionMode.Multiple;
                        break;
                    default:
                        break;
                }

                return mode;
            }
        }

        /// <summary>
        /// Returns the popup position of the AutoCompleteBox.
        /// </summary>
        public AutoCompleteDropDownPosition DropDownPosition
        {
            get
            {
                // 0 maps to Automatic, 1 to Static, and any other value falls back to Automatic.
                var dropDownPosition = CallMethod<int>("get_dropDownPosition()");
                var position = AutoCompleteDropDownPosition.Automatic;

                switch (dropDownPosition)
                {
                    case 0:
                        position = AutoCompleteDropDownPosition.Automatic;
                        break;
                    case 1:
                        position = AutoCompleteDropDownPosition.Static;
                        break;
                    default:
                        break;
                }

                return position;
            }
        }

        /// <summary>
        /// Returns the delimitter of the AutoCompleteBox.
        /// </summary>
        public string Delimiter
        {
            get { return CallMethod<string>("get_delimiter()"); }
        }

        /// <summary>
        /// Overrides AssignElement().  The purpose of this method is to validate the control's type on testing time.
        /// If we aren't matching the proper element type, do not allow the control to be assigned to this wrapper.
        /// 
        /// This method is called when the control is auto-located as part of 
        /// the ArtOfTest.WebAii.ObjectModel.Find.ById(), Find.ByName() and Find.ByExpression() methods.
        /// </summary>
        /// <param name="e">The reference Element object.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Popups are gathered only for a validated element. They are searched in the enclosing
            // form, so the element must sit inside an HtmlForm. The list is a snapshot taken at
            // assignment time and is not refreshed when the page changes.
            if (ValidateControl())
            {
                popups = new List<HtmlDiv>(this.Parent<HtmlForm>().Find.AllByAttributes<HtmlDiv>("class=~racSlide"));
            }
        }

        /// <summary>
        /// Factory method for RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Removes all entries of the autocomplete control.
        /// </summary>
        public void ClearEntries()
        {
            this.CallMethod("get_entries().clear()");
        }

        /// <summary>
        /// Sets the text of the autocomplete control using default speed.
        /// </summary>
        public void SetText(string text, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ElementTopAtWindowTop)
        {
            // Uses a typing speed of 100, passed to TypeText.
            this.SetText(text, 100, scrollToVisibleType);
        }

        /// <summary>
        /// Removes the entry from the autocomplete token's list by making the last one inactive.
        /// </summary>
        public void SelectEntry()
        {
            // Focuses the inner input first so the Backspace goes to this control. A single
            // Backspace acts on the last token.
            this.Find.ByAttributes<HtmlInputControl>("class=~racInput").Focus();
            Manager.Current.Desktop.KeyBoard.KeyPress(Keys.Back);
        }

        /// <summary>
        /// Removes the last entry from the autocomplete token's list.
        /// </summary>
        public void DeleteLastEntry()
        {
            // Sends Backspace to whatever element currently has keyboard focus, so the input must
            // already be focused, for example by SelectEntry or SetText.
            Manager.Current.Desktop.KeyBoard.KeyPress(Keys.Back);
        }

        /// <summary>
        /// Removes an entry from the autocomplete token's list by clicking the 'X' button at the selected index.
        /// </summary>
        public void DeleteEntry(int index)
        {
            var tokenList = this.Find.ByAttributes("class=~racTokenList").As<HtmlDiv>();
            // The index is zero-based over the remove links in document order. An index out of
            // range throws from the indexer.
            removeTokenLink = tokenList.Find.AllByAttributes("Class=~racRemoveTokenLink")[index].As<HtmlAnchor>();
            removeTokenLink.Click();
        }

        /// <summary>
        /// Sets the text of the autocomplete control using custom speed.
        /// </summary>
        public void SetText(string text, int typeSpeed, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ElementTopAtWindowTop)
        {
            // Scrolls first so the mouse click lands on the control. The click gives the control
            // focus, so the typed text reaches it.
            this.ScrollToVisible(scrollToVisibleType);
            this.MouseClick();
            base.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(text, typeSpeed);
        }

        /// <summary>
        /// Initializes the expression for the autocomplete locator.
        /// </summary>
        private void InitializeAutoCompleteBoxLocator()
        {
            expressionList = new HtmlFindExpression("class=~RadAutoCompleteBox RadAutoCompleteBox", "TagName=div");
        }
    }
}
