/*
 * Wraps a combo box list item so tests can read and drive it through the item's client-side
 * object. Each property and action calls a client-side method by name through CallMethod, and text
 * values are escaped before they go into quoted script. AssignElement derives the owning combo box
 * id from the dropdown container, and ClientSideLocator needs that id to look the item up by its
 * text. The locator matches li elements by class.
 */
namespace Telerik.Web.UI.Translators.RadComboBox
{
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using Telerik.Web.UI.Translators.Common;

    public class RadComboBoxItemHtmlControl : ArtOfTest.WebAii.Controls.HtmlControls.HtmlContainerControl
    {
        /// <summary>
        /// Search criteria set up by both constructors, so Locator has a value as soon as the
        /// object exists.
        /// </summary>
        private FindParam slocator;
        /// <summary>
        /// Id of the owning combo box; it stays null until AssignElement binds an element that
        /// passes validation.
        /// </summary>
        private string comboID;

        /// <summary>
        /// Instantiates a RadComboBoxItemHtmlControl object.
        /// </summary>
        public RadComboBoxItemHtmlControl()
        {
            InitializeComboItemLocator();
        }

        /// <summary>
        /// Instantiates a RadComboBoxItemHtmlControl object from the specified element.
        /// </summary>
        /// <param name="element">The combo box item element</param>
        public RadComboBoxItemHtmlControl(Element element)
            : base(element) 
        {
            this.InitializeComboItemLocator();
        }


        /// <summary>
        /// Gets the locator of the combo box item
        /// </summary>
        public override FindParam Locator
        {
            get { return this.slocator; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // For combo id RadComboBox1 and item text It's, the result is
                // $find('RadComboBox1').findItemByText('It\'s').
                return string.Format("$find('{0}').findItemByText('{1}')", 
                    this.comboID, 
                    EscapeScriptString(this.InnerText));
            }
        }

        #region Properties

        public bool Highlighted
        {
            get { return this.CallMethod<bool>("get_highlighted()"); }
        }

        public int Index
        {
            get { return this.CallMethod<int>("get_index()"); }
        }

        public bool Enabled
        {
            get { return this.CallMethod<bool>("get_enabled()"); }
        }

        public string Text
        {
            get { return this.CallMethod<string>("get_text()"); }
            // The value is escaped so that quotes or backslashes in it cannot end the script
            // string early; ItemValue does the same.
            set { this.CallMethod<string>(string.Format("set_text('{0}')", EscapeScriptString(value))); }
        }

        public string ItemValue
        {
            get { return this.CallMethod<string>("get_value()"); }
            set { this.CallMethod<string>(string.Format("set_value('{0}')", EscapeScriptString(value))); }
        }

        public bool Visible
        {
            get { return this.IsVisible(); }
        }

        public bool Selected
        {
            get { return this.CallMethod<bool>("get_selected()"); }
        }

        #endregion

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Walks up two div levels: first the item's container div, then the dropdown div
                // whose id ends in _DropDown.
                var div = this.Parent<HtmlDiv>();
                var parentHtmlControlID = div.Parent<HtmlDiv>().ID;
                // Removing the suffix gives the combo box id; for example, RadComboBox1_DropDown
                // becomes RadComboBox1.
                this.comboID = parentHtmlControlID.Replace("_DropDown", string.Empty);
            }
        }

        #region Methods

        public void Highlight()
        {
            this.CallMethod<string>("highlight()");
        }

        public void UNHighlight()
        {
            this.CallMethod<string>("unHighlight()");
        }

        public void Select()
        {
            this.CallMethod<string>("select()");
            // After selecting, the dropdown is closed through the owning combo box.
            this.CallMethod<string>("get_comboBox().hideDropDown()");
        }

        public void Disable()
        {
            this.CallMethod<string>("disable()");
        }

        public void Enable()
        {
            this.CallMethod<string>("enable()");
        }

        public void Show()
        {
            this.CallMethod<string>("show()");
        }

        public void Hide()
        {
            this.CallMethod<string>("hide()");
        }
        #endregion

        private void InitializeComboItemLocator()
        {
            // Matches li elements whose class attribute contains rcb.
            this.slocator = new FindParam(new string[] { "class=~rcb" });
            this.slocator.TagName = "li";
        }

        private static string EscapeScriptString(string value)
        {
            // Null is passed through unchanged, and string.Format then renders it as an empty
            // string.
            if (value == null)
            {
                return value;
            }

            // Backslashes are doubled first so the backslashes added for quotes are not doubled
            // again; a\'b becomes a\\\'b.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
