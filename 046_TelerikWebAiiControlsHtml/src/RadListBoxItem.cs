using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// RadListBox item.
    /// </summary>
    public class RadListBoxItem : HtmlContainerControl
    {
        /// <summary>
        /// The item's list ID and its child elements are resolved in AssignElement only when the
        /// element validates. Until then they stay null.
        /// </summary>
        HtmlFindExpression expressionList;

        HtmlInputCheckBox checkBox;
        HtmlSpan textElement;
        string listID;

        #region Constructors
        /// <summary>
        /// Constructor to be used by the user.
        /// </summary>
        public RadListBoxItem()
            : base()
        {
            InitializeListItemLocator();
        }

        /// <summary>
        /// Do not use.
        /// </summary>
        public RadListBoxItem(Element element)
            : base(element)
        {
            InitializeListItemLocator();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        #endregion

        /// <summary>
        /// Get the JavaScript Find Expression that allows direct access to this artifact Javascript object.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The item is addressed through its parent list's ID and its sibling tag index, so
                // listID must be set before this locator is used.
                return string.Format("$find('{0}').get_items().getItem('{1}')",
                    listID, BaseElement.AbsoluteSiblingTagIndex);
            }
        }
        #region Public Properties
        /// <summary>
        /// Gets the zero-based position of this RadListBoxItem item in the items collection of the RadListBox control.
        /// </summary>
        public int Index
        {
            get
            {
                return this.CallMethod<int>("get_index()");
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the item is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
            set
            {
                // The boolean is sent as the JavaScript literal true or false.
                this.CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets the description text for this RadListBoxItem item.
        /// </summary>
        public string Text
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }
            set
            {
                // The value is placed inside single quotes with quotes and backslashes escaped.
                this.CallMethod<string>(string.Format("set_text('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets or sets the value associated with this RadListBoxItem.
        /// </summary>
        public string ItemValue
        {
            get
            {
                return this.CallMethod<string>("get_value()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_value('{0}')", value));
            }
        }

        /// <summary>
        /// Gets a value that indicates whether this RadListBoxItem item is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether this item is selected.
        /// </summary>
        /// <value>
        ///     true if this item is selected | false if this item is not selected.
        /// </value>
        public bool Selected
        {
            get
            {
                return this.CallMethod<bool>("get_selected()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_selected({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether this item is checked.
        /// </summary>
        /// <value>
        ///     true if this item is checked | false if this item is not checked.
        /// </value>
        public bool Checked
        {
            get
            {
                return this.CallMethod<bool>("get_checked()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_checked({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether this item is draggable.
        /// </summary>
        public bool AllowDrag
        {
            get
            {
                return this.CallMethod<bool>("get_allowDrag()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_allowDrag({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets the URL of an image to display in the item.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return this.CallMethod<string>("get_imageUrl()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_imageUrl('{0}')", value));
            }
        }

        /// <summary>
        /// Gets or sets the tool tip of the item.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return this.CallMethod<string>("get_toolTip()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_toolTip('{0}')", EscapeScriptString(value)));
            }
        }

        /// <summary>
        /// Gets whether the item can be checkable.
        /// </summary>
        /// <valu>
        ///     true if the item can be checkable | false otherwise.
        /// </valu>
        public bool Checkable
        {
            get
            {
                // Checkable is true only when a child input with class rlbCheck was found at
                // element assignment.
                return checkBox != null;
            }
        }
        
        #endregion
        /// <summary>
        ///     In controls which implement the System.Collections.IEnumerator interface, this method
        ///     should be overridden to populate the control Properties with the element Attributes.
        ///     Overriding this method allows the user to Call this base method on element Assignment
        ///     or be notified of it.  This method will be Called by the WebAii Element wrapping Layer
        ///     after Assigning an the underlying element to this wrapper class
        /// </summary>
        /// <remarks>
        ///     This method is the ideal time to refresh/initialize any child finders or locators within
        ///     your wrapper class. Initializing these finders once here, increases their performance because
        ///     the initialization is done once the element has been assigned and not at every find Operation
        ///     on these child elements.
        /// </remarks>
        /// <param name="e">
        ///     Underlying element that holds a reference to the html element that
        ///     this class will wrap.
        /// </param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (this.ValidateControl())
            {
                // The parent list's ID is captured here because the client-side locator needs it.
                listID = this.Parent<RadListBox>().ID;
                checkBox = this.Find.ByAttributes<HtmlInputCheckBox>(new string[] { "class=rlbCheck" });
                textElement = this.Find.ByAttributes<HtmlSpan>(new string[] { "class=rlbText" });
            }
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
        
        /// <summary>
        /// Selects the item. 
        /// </summary>
        public void Select()
        {
            // With AutoPostBack on, the text span is clicked so that a real user click triggers
            // the postback, and select() is then called on the client object.
            if (this.Parent<RadListBox>().AutoPostBack)
            {
                this.textElement.Click();
                this.CallMethod<string>("select()");
            }
            else
            {
                this.CallMethod<string>("select()");
            }
        }

        /// <summary>
        /// Deselects the item. 
        /// </summary>
        public void UNSelect()
        {
            this.CallMethod<string>("unselect()");
        }

        /// <summary>
        /// Disables the item.
        /// </summary>
        public void Disable()
        {
            this.CallMethod<string>("disable()");
        }

        /// <summary>
        /// Enables the item.
        /// </summary>
        public void Enable()
        {
            this.CallMethod<string>("enable()");
        }

        /// <summary>
        /// Checks the item check box.
        /// </summary>
        public void Check()
        {
            this.CallMethod<string>("check()");
        }

        /// <summary>
        /// Unchecks the item check box.
        /// </summary>
        public void UNCheck()
        {
            this.CallMethod<string>("uncheck()");
        }

        /// <summary>
        /// Performs a drag and drop with an offset.
        /// </summary>
        /// <param name="offsetX">X coordinate offset.</param>
        /// <param name="offsetY">Y coordinate offset.</param>
        public void DragAndDropWithOffset(int offsetX, int offsetY)
        {
            this.DragTo(offsetX, offsetY);
        }

        /// <summary>
        /// Performs a drag and drop on a distination control.
        /// </summary>
        /// <param name="destination">Item or any control used for destination.</param>
        public void DragAndDropTo(HtmlControl destination)
        {
            this.DragTo(destination);
        }
    
        #region Constructor Helpers

        private void InitializeListItemLocator()
        {
            this.expressionList = new HtmlFindExpression(new string[] { "class=~rlbItem", "TagName=li" });
        }

        private static string EscapeScriptString(string s)
        {
            return s == null ? s : s.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        #endregion
    }
}
