using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadSearchBox control in the browser.
    /// Inherits from HtmlContainerControl
    /// </summary>
    public class RadSearchBox : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression expressionList;

        private HtmlButton searchButton;

        private IList<HtmlDiv> popups;

        private IList<HtmlDiv> searchContextPopups;

        private HtmlSpan icon;
        #endregion // Fields

        #region Constructors

        /// <summary>
        ///  Wraps calls to the RadSearchBox control in the browser.
        ///  Inherits from HtmlContainerControl
        /// </summary>
        public RadSearchBox(Element element) : base(element) 
        {
            InitializeSearchBoxLocator();
        }
        

        /// <summary>
        /// Empty constructor
        /// </summary>
        public RadSearchBox()
        {
            InitializeSearchBoxLocator();
        }

        #endregion // Constructors

        #region LocatorExpression

        /// <summary>
        /// Method used internally by WebAii controls
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        #endregion //LocatorExpression

        #region ClientSideLocator
        public override string ClientSideLocator
        {
            get
            {
                // The format has no culture argument, but the only input is the ID string, so
                // culture makes no difference here.
                return string.Format("$find('{0}')", this.ID);
            }
        }
        #endregion //ClientSideLocator

        #region Enabled
        /// <summary>
        /// Get function which returns whether the control is enabled or not.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }
        #endregion //Enabled

        #region Text
        /// <summary>
        /// Get function which returns the text representation of the control.
        /// </summary>
        public string Text
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }
        }
        #endregion //Text

        #region ContextText
        /// <summary>
        /// Get function which returns the text representation of the control's search context.
        /// </summary>
        public string ContextText
        {
            get
            {
                // Reads the DOM text of the context element rather than a getter, so it returns
                // what is shown, including any whitespace in the markup.
                return this.CallMethod<string>("get_searchContext().get_textElement().textContent");
            }
        }
        #endregion //ContextText

        #region EmptyMessage
        /// <summary>
        /// Gets and Sets the control's empty message property.
        /// </summary>
        public string EmptyMessage
        {
            get
            {
                return this.CallMethod<string>("get_emptyMessage()");
            }
            set
            {
                // Backslashes are doubled before quotes are escaped; doing it the other way round
                // would double the backslash just added for each quote. A null value is sent as an
                // empty string.
                this.CallMethod<string>(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                                      "set_emptyMessage('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }
        #endregion //EmptyMessage

        #region PopupDiv
        /// <summary>
        /// Returns the div element that displays the popup.
        /// </summary>
        public HtmlDiv PopupDiv 
        {
            get
            {
                // Several popups can exist on the form; the first one not hidden with display:none
                // is taken as the current one. The list is filled in AssignElement, so this needs
                // an assigned element first.
                foreach (var item in popups)
                {
                    if (item.Styles.Get("display") != "none")
                    {
                        return item;
                    }
                }

                // Null when every popup is hidden, which is why DropDownItemCount checks
                // PopupVisible before touching the result.
                return null;
            } 
        }
        #endregion //PopupDiv

        #region SearchContextPopUpDiv
        /// <summary>
        /// Returns the div element that displays the search context popup.
        /// </summary>
        public HtmlDiv SearchContextPopupDiv 
        {
            get
            {
                // The list is only filled when the search context was enabled at assignment time;
                // otherwise it is still null and the loop cannot run.
                foreach (var item in this.searchContextPopups)
                {
                    if (item.Styles.Get("display") != "none")
                    {
                        return item;
                    }
                }
                
                return null;
            } 
        }
        #endregion //SearchContextPopUpDiv

        #region PopupVisible
        /// <summary>
        /// Returns whether the search popup is visible or not.
        /// </summary>
        public bool PopupVisible 
        {
            get
            {
                // Visibility comes from the client drop-down object, not from the display style
                // used by PopupDiv, so the two can disagree briefly while the popup animates.
                return this.CallMethod<bool>("_dropDown.isVisible()");
            } 
        }
        #endregion //PopupVisible

        #region SearchContextPopupVisible
        /// <summary>
        /// Returns whether the search context popup is visible or not.
        /// </summary>
        public bool SearchContextPopupVisible 
        {
            get
            {
                return this.CallMethod<bool>("_searchContext._dropDown.isVisible()");
            } 
        }
        #endregion //SearchContextPopupVisible

        #region DropDownItemCount
        /// <summary>
        /// Returns the number of items in the popup.
        /// </summary>
        public int DropDownItemCount
        {
            get
            {
                int itemCount = 0;

                // Zero is returned without looking at the DOM when the popup is closed, so a
                // hidden list with items still counts as empty.
                if (this.PopupVisible)
                {
                    itemCount = this.PopupDiv.Find.AllByTagName("li").Count;
                }

                return itemCount;
            } 
        }
        #endregion //DropDownItemCount

        #region SearchContextEnabled
        /// <summary>
        /// Returns whether the context search is enabled or not.
        /// </summary>
        public bool SearchContextEnabled 
        {
            get
            {
                // The client object leaves _searchContext unset when the feature is off; a null
                // result means no context popups or icon exist.
                return this.CallMethod<object>("_searchContext") != null;
            }
        }
        #endregion //SearchContextEnbaled

        #region SearchContextDropDownItemCount
        /// <summary>
        /// Returns the count of items in the popup's drop down.
        /// </summary>
        public int SearchContextDropDownItemCount
        {
            get
            {
                int itemCount = 0;

                if (this.SearchContextPopupVisible)
                {
                    itemCount = this.SearchContextPopupDiv.Find.AllByTagName("li").Count;
                }

                return itemCount;
            } 
        }
        #endregion //SearchContextDropDownItemCount

        /// <summary>
        /// Returns the control's delimiter.
        /// </summary>
        public string Delimiter
        {
            get
            {
                return this.CallMethod<string>("get_delimiter()");
            }
        }

        #region Overridden methods

        /// <summary>
        /// When overridden in a derived class, assigns an existing <see cref="Element"/> to the control.
        /// </summary>
        /// <param name="e">The <see cref="Element"/> to assign.</param>
        ///<remarks>
        /// <strong>NOTE:</strong>
        /// This API is meant to be used by the framework and it should not be
        /// used explicitly in your code.
        /// </remarks>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                //get the popups to test if they are visible + count of elemtns
                popups = new List<HtmlDiv>(this.Parent<HtmlForm>().Find.AllByAttributes<HtmlDiv>("class=~rsbSlide"));

                // The context popups and the icon are only looked up when the context exists; with
                // it disabled, icon stays null and the show/hide methods below cannot be used.
                if (SearchContextEnabled)
                {
                    // This class also matches the plain popups found above, so popups includes the
                    // context slides too; PopupDiv relies on only one of them being visible at a
                    // time.
                    searchContextPopups = new List<HtmlDiv>(this.Parent<HtmlForm>().Find.AllByAttributes<HtmlDiv>("class=~rsbSlide rsbSCSlide"));

                    //get the span element that acts as an icon for the search context popup
                    icon = this.Find.ByAttributes("class=~rsbSCIcon").As<HtmlSpan>();
                }
            }
        }
        #endregion // Overridden methods
        #region Extension Methods

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion //Extension Methods
        #region Methods

        /// <summary>
        /// Set the text from the current cursor position
        /// </summary>
        public void SetText(string text, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.None)
        {
            // Uses a typing speed of 100 as the default.
            SetText(text, 100, scrollToVisibleType);
        }

        /// <summary>
        /// Executes a search.
        /// </summary>
        public void Search()
        {
            // The button is looked up on every call instead of once at assignment, so it still
            // works after the control re-renders.
            searchButton = this.Find.ByAttributes("class=~rsbButton rsbButtonSearch").As<HtmlButton>();
            searchButton.MouseClick();
        }

        /// <summary>
        /// Opens the search context popup if it is not visible.
        /// </summary>
        public void ShowSearchBoxContextPopup()
        {
            // The icon toggles the popup, so the visibility check keeps a second call from closing
            // a popup that is already open.
            if (!this.SearchContextPopupVisible)
            {
                icon.Click();
            }
        }

        /// <summary>
        /// Closes the search context popup if it is visible.
        /// </summary>
        public void HideSearchBoxContextPopup()
        {
            // Same toggle as above: clicking while hidden would open the popup instead.
            if (this.SearchContextPopupVisible)
            {
                icon.Click();
            }
        }

        /// <summary>
        /// Types the text into the control with the given typing speed.
        /// </summary>
        public void SetText(string text, int typeSpeed, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.None)
        {
            // Scroll and window focus come first so the double click lands on the visible input
            // and the keystrokes reach this browser window.
            this.ScrollToVisible(scrollToVisibleType);
            this.OwnerBrowser.Window.SetFocus();
            // The double click selects the word already in the input, so typed text replaces it;
            // with several words only the one under the cursor is replaced.
            this.MouseClick(MouseClickType.LeftDoubleClick);
            // Text is sent as real keystrokes through the desktop keyboard, which fires the client
            // key events that trigger the suggestion popup.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(text, typeSpeed);
        }
      
        #endregion //Methods

        #region Helpers

        private void InitializeSearchBoxLocator()
        {
            this.expressionList = new HtmlFindExpression(new string[] { "class=~RadSearchBox RadSearchBox", "TagName=div" });
        }
        #endregion //Helpers
    }
}
