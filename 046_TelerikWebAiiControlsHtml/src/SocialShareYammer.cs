/*
 * Wraps the Yammer share link inside a social share widget. It is found as an anchor with a
 * one-level hierarchy constraint on a span whose class contains "sshIcon sshShareOnYammer". Text
 * finds that icon span inside the control and climbs to its anchor. It returns the markup of the
 * anchor's second child node, or a fixed message when the anchor has only one child.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	public class SocialShareYammer : HtmlContainerControl
	{
        /// <summary>
        /// Built by InitializeSocialShareYammer, which both constructors call.
        /// </summary>
        private HtmlFindExpression yammerLocator = null;

        #region Public Constructors

		public SocialShareYammer()
		{
            InitializeSocialShareYammer();
		}

		public SocialShareYammer(Element element)
			:base(element)
		{
            InitializeSocialShareYammer();
		}

		public override IFindExpression LocatorExpression
		{
			get
			{
                return yammerLocator;
			}
		}

		#endregion
        #region Control Properties

        public string Text
        {
            get
            {
                // Here the class must be exactly "sshIcon sshShareOnYammer", unlike the partial
                // match in the locator.
                HtmlAnchor anchor = this.Find.ByAttributes<HtmlSpan>("class=sshIcon sshShareOnYammer").Parent<HtmlAnchor>();
                // An icon span followed by a label gives Count 2, and index 1 is that label. A
                // lone icon gives Count 1 and the fixed string.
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

        private void InitializeSocialShareYammer()
        {
            yammerLocator = new HtmlFindExpression("TagName=a");
            // The depth-1 constraint ties the anchor to the Yammer icon span, so the widget's
            // other share anchors are not matched.
            HierarchyConstraint yammerHierarchyConstraint = new HierarchyConstraint(
                new HtmlFindExpression(new string[] { "class=~sshIcon sshShareOnYammer", "TagName=span" }), 1);
            yammerLocator.AddHierarchyConstraint(yammerHierarchyConstraint);
        }

        #endregion

    }
}
