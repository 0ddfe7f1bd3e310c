namespace Telerik.WebAii.Controls.Html
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on a RadComboBoxItem.
    /// </summary>
    public class RadComboBoxItem : HtmlContainerControl
    {
        private HtmlFindExpression expressionList;
        private HtmlInputCheckBox checkBox;
        private string comboID;

        /// <summary>
        /// Wraps a element as a HtmlControl.
        /// </summary>
        /// <param name="element">The HtmlElement reference to turn to a HtmlControl class.</param>
        public RadComboBoxItem(Element element) : base(element)
        {
            // Initialize the control expression.
            this.InitializeComboItemLocator();
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RadComboBoxItem()
        {
            // Initialize the control expression.
            this.InitializeComboItemLocator();
        }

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
                // Addresses the client item by its position among sibling li tags. For example,
                // the third li maps to getItem('2').
                return string.Format("$find('{0}').get_items().getItem('{1}')", this.comboID, this.BaseElement.AbsoluteSiblingTagIndex);
            }
        }

        #region Public interface
        /// <summary>
        /// Gets a value indicating whether this instance is highlighted.
        /// </summary>
        /// <value><c>true</c> if this instance is highlighted; otherwise, <c>false</c>.</value>
        public bool Highlighted
        {
            get
            {
                return this.CallMethod<bool>("get_highlighted()");
            }
        }

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        /// <value>The index of the item.</value>
        public int Index
        {
            get
            {
                return this.CallMethod<int>("get_index()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>the instance text value.</value>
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
        /// Gets or sets the item value.
        /// </summary>
        /// <value>The item value.</value>
        public string ItemValue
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
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool Selected
        {
            get
            {
                return this.CallMethod<bool>("get_selected()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is checkable.
        /// </summary>
        public bool Checkable
        {
            get
            {
                // Set during AssignElement from the rcbCheckBox input. An item without that input
                // reports false.
                return this.checkBox != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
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
        /// Gets the parent combobox element.
        /// </summary>
        public Element ComboBoxElement
        {
            get
            {
                // Like the combo box's drop-down, the combo element is resolved from the enclosing
                // form by the stored id.
                return this.Parent<HtmlForm>().Find.ById(this.comboID);
            }
        }

        /// <summary>
        /// Gets the parent combobox.
        /// </summary>
        public RadComboBox ComboBox
        {
            get
            {
                return this.Parent<HtmlForm>().Find.ById(this.comboID).As<RadComboBox>();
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
            
            // Check for failure to populate element.
            if (this.ValidateControl())
            {
                // Get the parent ID of the combo box owner
                string comboItemSet = this.Parent<HtmlDiv>().Parent<HtmlDiv>().ID;

                // Trim the "_DropDown" suffix
                this.comboID = comboItemSet.Substring(0, comboItemSet.Length - 9);

                this.checkBox = this.Find.ByAttributes<HtmlInputCheckBox>("class=rcbCheckBox");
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
        /// Highlight the item.
        /// </summary>
        public void Highlight()
        {
            this.CallMethod<string>("highlight()");
        }

        /// <summary>
        /// Remove the highlight from the item.
        /// </summary>
        public void UNHighlight()
        {
            this.CallMethod<string>("unHighlight()");
        }

        /// <summary>
        /// Select the item.
        /// </summary>
        public void Select()
        {
            // Invoke the drop down
            if (!this.ComboBox.DropDownVisible)
            {
               // Opens the drop-down first and refreshes this item so the click lands on a
               // rendered element.
               this.ComboBox.ShowDropDown();
               this.Refresh();
            }

            // Hovers before clicking, matching the sequence a real pointer produces.
            this.InvokeEvent(ScriptEventType.OnMouseOver);
            this.Click();
        }

        /// <summary>
        /// Disable the item.
        /// </summary>
        public void Disable()
        {
            this.CallMethod<string>("disable()");
        }

        /// <summary>
        /// Enable the item.
        /// </summary>
        public void Enable()
        {
            this.CallMethod<string>("enable()");
        }

        /// <summary>
        /// Show the item.
        /// </summary>
        public void Show()
        {
            this.CallMethod<string>("show()");
        }

        /// <summary>
        /// Hide the item.
        /// </summary>
        public void Hide()
        {
            this.CallMethod<string>("hide()");
        }

        /// <summary>
        /// Check the item.
        /// </summary>
        public void Check()
        {
            this.CallMethod<string>("check()");
        }

        /// <summary>
        /// Uncheck the item.
        /// </summary>
        public void Uncheck()
        {
            // Calls uncheck only when the item is checked, so unchecking an unchecked item does
            // nothing.
            if (this.Checked)
            {
                this.CallMethod("uncheck()");
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Initializes the locator expression.
        /// </summary>
        private void InitializeComboItemLocator()
        {
            // Matches li elements whose class contains "rcb".
            this.expressionList = new HtmlFindExpression("class=~rcb", "TagName=li");
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted script string.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        #endregion
    }
}
