using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wrapper for one site map entry: an li whose class contains "rsm", with its text read from
    /// the rsmLink anchor inside it.
    /// </summary>
    public class RadSiteMapNode : HtmlContainerControl
    {
        # region Fields

        private HtmlFindExpression expressionList;
        /// <summary>
        /// Set only in AssignElement after validation; until then Text has nothing to read and
        /// throws.
        /// </summary>
        private HtmlAnchor textElement;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a RadSiteMapNode with predefined LocatorExpression
        /// </summary>
        public RadSiteMapNode()
        {
            InitializeSiteMapNodeLocator();
        }

        /// <summary>
        /// Creates a RadSiteMapNode with predefined LocatorExpression.
        /// </summary>
        /// <param name="element">The base <see cref="Element">element</see> that represents the RadSiteMapNode</param>
        public RadSiteMapNode(Element element)
            : base(element)
        {
            InitializeSiteMapNodeLocator();
        }
        #endregion

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        /// <summary>
        /// The text attribute value of the Node
        /// </summary>
        public string Text
        {
            get
            {
                // Uses the anchor's text content, not an attribute, so nested markup text inside
                // the link is included.
                return this.textElement.TextContent;
            }
        }

        /// <summary>
        /// Assigns a BaseElement to the RadSiteMapNode.
        /// </summary>
        /// <param name="e">The element that will be assigned.</param>
        /// <exception cref="System.Exception">If the element is not a valid RadSiteMapNode.</exception>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element
            // to a control
            if (ValidateControl())
            {
                // Takes the first descendant whose class contains "rsmLink"; for a node with child
                // nodes that is its own link, as it comes first in document order.
                textElement = Find.ByAttributes("class=~rsmLink").As<HtmlAnchor>();
            }
        }
       
        private void InitializeSiteMapNodeLocator()
        {
            // The "~" makes this a contains match, so any li with a class containing "rsm"
            // qualifies, not only an exact class name.
            expressionList = new HtmlFindExpression("class=~rsm", "TagName=li");
        }
    }
}
