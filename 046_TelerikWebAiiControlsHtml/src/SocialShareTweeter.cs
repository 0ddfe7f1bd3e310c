/*
 * Wraps the Twitter share link inside a social share widget. It is found as an anchor with a
 * one-level hierarchy constraint on a span whose class contains "sshIcon sshShareOnTwitter". Text
 * finds that icon span inside the control and climbs to its anchor. It returns the markup of the
 * anchor's second child node, or a fixed message when the anchor has only one child.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	public class SocialShareTweeter : HtmlContainerControl
	{
        /// <summary>
        /// Built by InitializeSocialShareTweeter, which both constructors call.
        /// </summary>
        private HtmlFindExpression tweeterLocator = null;

        #region Public Constructors

		public SocialShareTweeter()
		{
            InitializeSocialShareTweeter();
		}

		public SocialShareTweeter(Element element)
			:base(element)
		{
            InitializeSocialShareTweeter();
		}

		public override IFindExpression LocatorExpression
		{
			get
			{
                return tweeterLocator;
			}
		}

		#endregion
        #region Control Properties

        public string Text
        {
            get
            {
                // Here the class must be exactly "sshIcon sshShareOnTwitter", unlike the partial
                // match in the locator.
                HtmlAnchor anchor = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshShareOnTwitter").Parent<HtmlAnchor>();
                // An icon span followed by a label gives Count 2, and index 1 is that label. An
                // anchor holding only the icon returns the fixed string.
                if (anchor.ChildNodes.Count > 1)
                {
                    return anchor.ChildNodes[1].InnerMarkup.ToString();
                }
                else
                {
                    return "There is No Text";
                }            

            }
        }

        #region Overrides

        public override void AssignElement(Element e)
		{
			base.AssignElement(e);
			// The validation result is not used.
			ValidateControl();
		}

		#endregion

		#endregion

        #region Public Methods

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion
    
        #region Private

        private void InitializeSocialShareTweeter()
        {
            tweeterLocator = new HtmlFindExpression("TagName=a");
            // The depth-1 constraint ties the anchor to the Twitter icon span, so the widget's
            // other share anchors are not matched.
            HierarchyConstraint tweeterHierarchyConstraint = new HierarchyConstraint(
                new HtmlFindExpression(new string[] {"class=~sshIcon sshShareOnTwitter", "TagName=span"}), 1);
            tweeterLocator.AddHierarchyConstraint(tweeterHierarchyConstraint);
        }
        #endregion
    }
}
