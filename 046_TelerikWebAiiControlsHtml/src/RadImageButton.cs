using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps an image button element whose class contains RadImageButton.
    /// </summary>
    public class RadImageButton : ButtonBase
    {
        private HtmlFindExpression imageButtonLocator;

        public RadImageButton()
        {
            InitializeImageButtonLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadImageButton(Element element) : base(element)
        {
            InitializeImageButtonLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return imageButtonLocator; }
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

        public bool Primary
        {
            get { return CallMethod<bool>("get_primary()"); }
        }

        /// <summary>
        /// The path of the image from which the button is built.
        /// </summary>
        public string ImageUrl
        {
            // Each of these URL getters reads a field of the object returned by get_imageData().
            // They return whatever string the client holds.
            get { return CallMethod<string>("get_imageData().imageUrl"); }
        }

        /// <summary>
        /// The path of the image which is to be used as HoveredImageUrl
        /// </summary>
        public string HoveredImageUrl
        {
            get { return CallMethod<string>("get_imageData().hoveredImageUrl"); }
        }

        public string PressedImageUrl
        {
            get { return CallMethod<string>("get_imageData().pressedImageUrl"); }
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
        /// Initializes the expression wiht the class name.
        /// </summary>
        private void InitializeImageButtonLocator()
        {
            // Uses a contains match (~), so any element with RadImageButton among its classes
            // qualifies.
            imageButtonLocator = new HtmlFindExpression("class=~RadImageButton");
        }
    }
}
