using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a link button element whose class contains RadLinkButton.
    /// </summary>
    public class RadLinkButton : ButtonBase
    {
        private HtmlFindExpression linkButtonLocator;

        public RadLinkButton()
        {
            InitializeLinkButtonLocator();
        }

        /// <summary>
        /// Overloaded constructor that takes in an Element object.
        /// </summary>
        /// <param name="element">An Element object that is used to find the control.</param>
        public RadLinkButton(Element element) : base(element)
        {
            InitializeLinkButtonLocator();
        }

        /// <summary> 
        /// Gets the locator expression that describes this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return linkButtonLocator; }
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
        /// Gets and Sets the link url of the LinkButton.
        /// </summary>
        public string NavigateUrl
        {
            get { return CallMethod<string>("get_navigateUrl()"); }
            set
            {
                // A null value throws before any script runs. Backslashes are doubled before
                // quotes are escaped, so the value stays inside the quoted literal.
                string methodCall = string.Format("set_navigateUrl('{0}')", value.ToString().Replace("\\", "\\\\").Replace("'", "\\'"));
                CallMethod<string>(methodCall);
            }
        }

        /// <summary>
        /// Gets and Sets the link target of the LinkButton.
        /// </summary>
        public string Target
        {
            get { return CallMethod<string>("get_target()"); }
            set
            {
                // Escaped the same way as NavigateUrl, and a null value also throws here.
                string methodCall = string.Format("set_target('{0}')", value.ToString().Replace("\\", "\\\\").Replace("'", "\\'"));
                CallMethod<string>(methodCall);
            }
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
        private void InitializeLinkButtonLocator()
        {
            linkButtonLocator = new HtmlFindExpression("class=~RadLinkButton");
        }
    }
}
