/*
 * Reads the trimmed info text of a Telerik Blazor pager. The match expression accepts a span with
 * the k-pager-info class and constrains it against the pager rules. It picks the rules for
 * releases before or from R32021 with the same switch TelerikBlazorPager uses. PagerInfo refreshes
 * before each read, so it reflects the page currently shown.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Pager
{
    public partial class TelerikBlazorPagerInfo : TelerikBlazorContainerControlBase
    {
        public TelerikBlazorPagerInfo() : base() {}

        public TelerikBlazorPagerInfo(Element element) : base(element) { }

        public string PagerInfo
        {
            get
            {
                this.Refresh();

                // Trimmed so whitespace around the span's text does not affect comparisons.
                return this.BaseElement.InnerText.Trim();
            }
        }

        public override void AssignElement(Element element)
        {
            base.AssignElement(element);

            // Validation follows the base assignment.
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression httpFindExpression = new HtmlFindExpression(TelerikBlazorPagerConstants.TelerikBlazorPagerInfoFindExpression);

            HtmlFindExpression findExpression;
            if (this.TelerikComponentsVersion < TelerikComponentsVersion.R32021)
            {
                findExpression = new HtmlFindExpression(TelerikBlazorPagerConstants.TelerikBlazorPagerFindExpression);
            }
            else
            {
                findExpression = new HtmlFindExpression(TelerikBlazorPagerConstants.R32021TelerikBlazorPagerFindExpression);
            }

            // The info span is tied to the pager expression chosen above, with -1 as the offset.
            HierarchyConstraint hierarchyConstraint = new HierarchyConstraint(findExpression, -1);
            httpFindExpression.AddHierarchyConstraint(hierarchyConstraint);

            this.matchExpression = httpFindExpression;
        }
    }
}
