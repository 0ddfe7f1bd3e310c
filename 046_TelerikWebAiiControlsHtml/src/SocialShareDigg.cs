/*
 * Wraps the Digg share link inside a social share widget. It is found as an anchor with a
 * one-level hierarchy constraint on a span whose class contains "sshIcon sshDigg". Text finds that
 * icon span inside the control and climbs to its anchor. It returns the markup of the anchor's
 * second child node, or a fixed message when the anchor has only one child.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	public class SocialShareDigg : HtmlContainerControl
	{
        /// <summary>
        /// Built by InitializeSocialShareDigg, which both constructors call.
        /// </summary>
        private HtmlFindExpression diggLocator = null;

        #region Public Constructors

		public SocialShareDigg()
		{
            InitializeSocialShareDigg();
		}

		public SocialShareDigg(Element element)
			:base(element)
		{
            InitializeSocialShareDigg();
		}

		public override IFindExpression LocatorExpression
		{
			get
			{
                return diggLocator;
			}
		}

		#endregion
        
        #region Control Properties
        public string Text
        {
            get
            {
                // Here the class must be exactly "sshIcon sshDigg", unlike the partial match in
                // the locator.
                HtmlAnchor anchor = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshDigg").Parent<HtmlAnchor>();
                // Icon span plus label gives Count 2, and the label at index 1 is returned. A lone
                // icon gives Count 1 and the fixed string.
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

        private void InitializeSocialShareDigg()
        {
            diggLocator = new HtmlFindExpression("TagName=a");
            // The depth-1 constraint ties the anchor to the Digg icon span, so the widget's other
            // share anchors are not matched.
            HierarchyConstraint diggHierarchyConstraint = new HierarchyConstraint(
                new HtmlFindExpression(new string[] { "class=~sshIcon sshDigg", "TagName=span" }), 1);
            diggLocator.AddHierarchyConstraint(diggHierarchyConstraint);
        }
        #endregion
    }
}
