/*
 * Wraps the Blogger share link inside a social share widget. It is found as an anchor with a
 * one-level hierarchy constraint on a span whose class contains "sshIcon sshBlogger". Text finds
 * that icon span inside the control and climbs to its anchor. It returns the markup of the
 * anchor's second child node, or a fixed message when the anchor has only one child.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	public class SocialShareBlogger : HtmlContainerControl
	{
        /// <summary>
        /// Built by InitializeSocialShareBlogger, which both constructors call.
        /// </summary>
        private HtmlFindExpression bloggerLocator = null;

        #region Public Constructors

		public SocialShareBlogger()
		{
            InitializeSocialShareBlogger();
		}

		public SocialShareBlogger(Element element)
			:base(element)
		{
            InitializeSocialShareBlogger();
		}

		public override IFindExpression LocatorExpression
		{
			get
			{
                return bloggerLocator;
			}
		}

		#endregion

        #region Control Properties
        public string Text
        {
            get
            {
                // Here the class must be exactly "sshIcon sshBlogger", unlike the partial match in
                // the locator.
                HtmlAnchor anchor = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshBlogger").Parent<HtmlAnchor>();
                // An anchor holding the icon span and then a label has Count 2, and index 1 is the
                // label. With only the icon, Count is 1 and the fixed string is returned.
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

        private void InitializeSocialShareBlogger()
        {
            bloggerLocator = new HtmlFindExpression("TagName=a");
            // The depth-1 constraint ties the anchor to the Blogger icon span, so other anchors in
            // the widget are not matched.
            HierarchyConstraint bloggerHierarchyConstraint = new HierarchyConstraint(
                new HtmlFindExpression(new string[] { "class=~sshIcon sshBlogger", "TagName=span" }), 1);
            bloggerLocator.AddHierarchyConstraint(bloggerHierarchyConstraint);
        }
        #endregion
    }
}
