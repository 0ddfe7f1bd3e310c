using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a toggle button element whose class contains RadToggleButton. Its toggle state is read
    /// and set by index.
    /// </summary>
    public class RadToggleButton : ButtonBase
    {
        private HtmlFindExpression toggleButtonLocator;

        public RadToggleButton()
        {
            InitializeToggleButtonLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadToggleButton(Element element)
            : base(element)
        {
            InitializeToggleButtonLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return toggleButtonLocator; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ID); }
        }

        /// <summary>
        /// Gets the client ID of the button.
        /// </summary>
        public string ClientId
        {
            get { return this.ID; }
        }

        /// <summary>
        /// Gets a value indicating whether this control is the primary button in the group.
        /// </summary>
        public bool Primary
        {
            get
            {
                return CallMethod<bool>("get_primary()");
            }
        }

        /// <summary>
        /// Gets the button toggle state text.
        /// Use this for RadToggleButton.
        /// </summary>
        public string SelectedToggleStateText
        {
            get { return CallMethod<string>("get_selectedToggleState().get_text()"); }
        }

        /// <summary>
        /// Gets the button image url for the current selected item. 
        /// Use this for RadImageButton.
        /// </summary>
        public string ImageUrl
        {
            // Reads the image url of the selected toggle state.
            get { return CallMethod<string>("get_selectedToggleState().get_imageUrl()"); }
        }

        /// <summary>
        /// Sets the SelectedToggleState by specifying a new value for the selectedToggleStateIndex property. Use this for RadToggleButton.
        /// </summary>
        public int SelectedToggleStateIndex
        {
            get
            {
                return CallMethod<int>("get_selectedToggleStateIndex()");
            }
            set
            {
                // The index is inserted unquoted. The client decides what happens for a value out
                // of range.
                string methodCall = string.Format("set_selectedToggleStateIndex({0})", value);
                CallMethod<string>(methodCall);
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
            // Validation runs after the base assignment so the element being checked is already
            // set.
            this.ValidateControl();
        }

        /// <summary>
        /// Initializes the expression wiht the button class name.
        /// </summary>
        private void InitializeToggleButtonLocator()
        {
            toggleButtonLocator = new HtmlFindExpression("class=~RadToggleButton");
        }
    }
}
