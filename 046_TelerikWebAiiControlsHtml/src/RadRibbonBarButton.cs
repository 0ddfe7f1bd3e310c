using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A plain button locator: its span class must equal rrbButtonMid exactly, so split, menu and
    /// toggle spans, which carry extra classes, do not match.
    /// </summary>
    public class RadRibbonBarButton : RadRibbonBarItem
    {
        private HtmlFindExpression expressionList;
        private string ribbonID;

        public RadRibbonBarButton(Element element)
            : base(element)
        {
            InitializeRibbonBarButtonLocator();
        }

        public RadRibbonBarButton()
        {
            InitializeRibbonBarButtonLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                if (this.expressionList == null)
                {
                    InitializeRibbonBarButtonLocator();
                }
                return this.expressionList;
            }
        }
        
        /// <summary>
        /// The element is validated again against this narrower locator after the base assignment.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        #region Private Methods

        private void InitializeRibbonBarButtonLocator()
        {
            // Initialize Find Expression
            HtmlFindExpression anchor = new HtmlFindExpression("class=~rrbButton", "tagname=a");
            HtmlFindExpression span = new HtmlFindExpression("class=rrbButtonMid", "tagname=span");

            // Add the span search as a search inside the anchor element, so if there are 2 spans which are direct childs of the li,
            // the search for the span will fail
            anchor.AddHierarchyConstraint(new HierarchyConstraint(span, 1));

            this.expressionList = anchor;
        }
        #endregion // End of Private Methods
    }
}
