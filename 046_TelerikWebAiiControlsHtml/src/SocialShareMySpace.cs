using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents the SocialShareMySpace control
    /// </summary>
    public class SocialShareMySpace : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression mySpaceLocator;
       
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SocialShareMySpace()
            : base()
        {
            InitializeSocialShareMySpace();
        }

        /// <summary>
        /// Constructor called by the framework internally. This constructor is
        /// called when wrapping an existing browser element as a HtmlControl.
        /// </summary>
        /// <param name="element">Element reference that will be wrapped as
        /// an HtmlControl.</param>
        public SocialShareMySpace(Element element)
            : base(element)
        {
            InitializeSocialShareMySpace();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overrides LocatorExpressionComponents.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return this.mySpaceLocator; }
        }

        /// <summary>
        /// Return the Text in the SocialShareMySpace
        /// </summary>
        public string Text
        {
            get
            {
                // The text is read from the second child node of the anchor holding the MySpace
                // icon span; the first child is taken to be the icon.
                HtmlAnchor parentAnchorTag = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshMySpace").Parent<HtmlAnchor>();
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
        /// Assigns the SocialShareMySpace html element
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
        private void InitializeSocialShareMySpace()
        {
            // The button is an anchor identified by its MySpace icon span child, since the anchor
            // itself carries no distinguishing attribute.
            this.mySpaceLocator = new HtmlFindExpression("TagName=a");

            // The constraint requires a span with both icon classes exactly one level below the
            // anchor.
            HierarchyConstraint theHierarchy = new HierarchyConstraint(
                new HtmlFindExpression("class=~sshIcon sshMySpace", "TagName=span"), 1);

            mySpaceLocator.AddHierarchyConstraint(theHierarchy);
        }

        #endregion
    }
}
