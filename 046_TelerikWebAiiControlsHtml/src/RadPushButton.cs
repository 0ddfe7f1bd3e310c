using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a push button element whose class contains RadPushButton. Its API beyond ButtonBase is
    /// only Primary and the locators.
    /// </summary>
    public class RadPushButton : ButtonBase
    {
        private HtmlFindExpression pushButtonLocator;

        public RadPushButton()
        {
            InitializePushButtonLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadPushButton(Element element) : base(element)
        {
            InitializePushButtonLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return pushButtonLocator; }
        }

        /// <summary>
        /// CallMethod expressions are evaluated against the object that $find returns for this ID.
        /// </summary>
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
        private void InitializePushButtonLocator()
        {
            pushButtonLocator = new HtmlFindExpression("class=~RadPushButton");
        }
    }
}
