using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoFilterMenuButton : KendoUIHtmlButtonBase
    {
        public KendoFilterMenuButton()
        {
        }

        public KendoFilterMenuButton(Element element) : base(element)
        { }

        /// <summary>
        /// The clicked text of the button.
        /// </summary>
        public string ButtonName
        {
            get
            {
                // The visible caption, for example the filter or clear label.
                return this.InnerText;
            }
        }

        /// <summary>
        /// Provide locating criteria for the HTML element you would like to write a control implementation
        /// Recommendation: Optionally override the command "AssignElement" to perform further verification over the selected HtmlFindElement
        /// Call base.AssignElement(e) first!
        /// </summary>
        protected override void InitializeMatchExpression()
        {
            // Limits matches to buttons whose direct parent is the k-filter-menu form.
            HierarchyConstraint criteria = new HierarchyConstraint
            (
                new HtmlFindExpression()
                {
                    "tagname=form",
                    "class=~k-filter-menu"
                }
                , -1
            );

            HtmlFindExpression expression = new HtmlFindExpression()
            {
                "class=~k-button",
                "TagName=button"
            };

            expression.AddHierarchyConstraint(criteria);
            matchExpression = expression;
        }
    }
}
