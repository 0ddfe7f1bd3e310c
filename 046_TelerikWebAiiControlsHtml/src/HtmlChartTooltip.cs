/*
 * Wraps a chart tooltip element for automated tests. Both constructors build the locator, which
 * matches a div with class k-tooltip, and LocatorExpression returns it. TooltipText reads the
 * element's inner text. AssignElement validates the control after the base assignment.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class HtmlChartTooltip : HtmlContainerControl
    {
        /// <summary>
        /// Set once by either constructor, before LocatorExpression can be read.
        /// </summary>
        HtmlFindExpression tooltipLocator;

        /// <summary>
        /// Constructor to be used by the user.
        /// </summary>
        public HtmlChartTooltip()
            : base()
        {
            InitializeHtmlChartTooltip();
        }

        /// <summary>
        /// Do not use.
        /// </summary>
        public HtmlChartTooltip(Element element)
            : base(element)
        {
            InitializeHtmlChartTooltip();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return tooltipLocator; }
        }

        /// <summary>
        /// Return the text of the tooltip. 
        /// </summary>
        public string TooltipText
        {
            get { return this.InnerText; }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Runs after base.AssignElement, so the check applies to the newly assigned element.
            this.ValidateControl();
        }

        private void InitializeHtmlChartTooltip()
        {
            this.tooltipLocator = new HtmlFindExpression(new string[] { "class=k-tooltip", "TagName=div" });
        }
    }

}
