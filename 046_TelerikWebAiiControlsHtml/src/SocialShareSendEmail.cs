using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents the SocialShareSendEmail control
    /// </summary>
    public class SocialShareSendEmail : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression sendEmailLocator;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SocialShareSendEmail()
            : base()
        {
            InitializeSocialShareSendEmail();
        }

        /// <summary>
        /// Constructor called by the framework internally. This constructor is
        /// called when wrapping an existing browser element as a HtmlControl.
        /// </summary>
        /// <param name="element">Element reference that will be wrapped as
        /// an HtmlControl.</param>
        public SocialShareSendEmail(Element element)
            : base(element)
        {
            InitializeSocialShareSendEmail();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overrides LocatorExpressionComponents.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return this.sendEmailLocator; }
        }

        /// <summary>
        /// Return the Text in the SocialShareSendEmail
        /// </summary>
        public string Text
        {
            get
            {
                // The text is read from the second child node of the anchor holding the send-email
                // icon span; the first child is taken to be the icon.
                HtmlAnchor parentAnchorTag = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshSendEmail").Parent<HtmlAnchor>();
                if (parentAnchorTag.ChildNodes.Count > 1)
                {
                    return parentAnchorTag.ChildNodes[1].InnerMarkup.ToString();
                }
                // A fixed placeholder is returned instead of null when the anchor has only the
                // icon.
                return "There is No Text";
            }
        }

        /// <summary>
        /// Assigns the SocialShareSendEmail html element
        /// </summary>
        /// <param name="e">Element representing this control</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Validate element
            this.ValidateControl();
        }

        /// <summary>
        /// Overriding ControlAssert to create its specific asserts.
        /// </summary>
        /// <returns>A RadControlsAssert object</returns>
        new public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Initializes the HtmlFindExpressions
        /// </summary>
        private void InitializeSocialShareSendEmail()
        {
            // The button is an anchor identified by its send-email icon span child, since the
            // anchor itself carries no distinguishing attribute.
            this.sendEmailLocator = new HtmlFindExpression("TagName=a");

            // The constraint requires a span with both icon classes exactly one level below the
            // anchor.
            HierarchyConstraint theHierarchy = new HierarchyConstraint(
                new HtmlFindExpression("class=~sshIcon sshSendEmail", "TagName=span"), 1);

            sendEmailLocator.AddHierarchyConstraint(theHierarchy);
        }

        #endregion
    }
}
