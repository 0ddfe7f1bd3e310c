/*
 * Wraps the Delicious share link inside a social share widget. It is found as an anchor with a
 * one-level hierarchy constraint on a span whose class contains "sshIcon sshDelicious". Text finds
 * that icon span inside the control and climbs to its anchor. It returns the markup of the
 * anchor's second child node, or a fixed message when the anchor has only one child.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	public class SocialShareDelicious : HtmlContainerControl
	{
        /// <summary>
        /// Built by InitializeSocialShareDelicious, which both constructors call.
        /// </summary>
        private HtmlFindExpression deliciousLocator = null;

        #region Public Constructors

		public SocialShareDelicious()
		{
            InitializeSocialShareDelicious();
		}

		public SocialShareDelicious(Element element)
			:base(element)
		{
            InitializeSocialShareDelicious();
		}

		public override IFindExpression LocatorExpression
		{
			get
			{
                return deliciousLocator;
			}
		}

		#endregion

        #region Control Properties
        public string Text
        {
            get
            {
                // Here the class must be exactly "sshIcon sshDelicious", unlike the partial match
                // in the locator.
                HtmlAnchor anchor = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshDelicious").Parent<HtmlAnchor>();
                // An anchor with the icon span followed by a label has Count 2, and index 1 is the
                // label. An anchor holding only the icon gets the fixed string.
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

        private void InitializeSocialShareDelicious()
        {
            deliciousLocator = new HtmlFindExpression("TagName=a");
            // The depth-1 constraint ties the anchor to the Delicious icon span, so the widget's
            // other share anchors are not matched.
            HierarchyConstraint deliciousHierarchyConstraint = new HierarchyConstraint(
                new HtmlFindExpression(new string[] { "class=~sshIcon sshDelicious", "TagName=span" }), 1);
            deliciousLocator.AddHierarchyConstraint(deliciousHierarchyConstraint);
        }
        #endregion

    }
}
