/*
 * Wraps the pager info element of a kendo-pager or kendo-datapager and returns its text, trimmed,
 * for assertions.
 */
using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Pager
{
    #region Control Class

    public class KendoAngularPagerInfo : KendoAngularContainerControlBase
    {
        public KendoAngularPagerInfo()
            : base()
        {
        }

        public KendoAngularPagerInfo(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets the textual content of the pager info element.
        /// </summary>
        public string PagerInfo
        {
            // Unlike the script-based getters of the other controls, this reads InnerText from
            // BaseElement.
            get { return BaseElement.InnerText.Trim(); }
        }

        public override void AssignElement(Element element)
        {
            base.AssignElement(element);

            ValidateControl();
        }
        protected override void InitializeMatchExpression()
        {
            // The regular expression accepts either info tag name and is anchored, so longer tag
            // names such as kendo-pager-info-x do not match.
            matchExpression = new HtmlFindExpression("tagname=#^(kendo-pager-info|kendo-datapager-info)$");
        }
    }

    #endregion
}
