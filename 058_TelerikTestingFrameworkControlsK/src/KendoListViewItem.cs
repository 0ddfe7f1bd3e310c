/*
 * Wraps one list view item, an element with role=option below a div whose class contains
 * k-listview-content. Selection state is read from its CSS class, and clicking goes through the
 * mouse. On assignment it also looks up the owning KendoListView.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoListViewItem : KendoUIContainerControlBase
    {
        private KendoListView parentListView;

        /*****************************************
         * Constructor
         ****************************************/
        public KendoListViewItem()
            : base()
        {

        }

        public KendoListViewItem(Element element)
            : base(element)
        {

        }

        /// <summary>
        /// Public and static so the same locator can be built without an instance;
        /// InitializeMatchExpression uses it too.
        /// </summary>
        public static HtmlFindExpression CreateLocator()
        {
            HtmlFindExpression expression = new HtmlFindExpression("role=option");
            HierarchyConstraint constraint = new HierarchyConstraint(new HtmlFindExpression(
                "tagname=div",
                "class=~k-listview-content"), -1);
            expression.AddHierarchyConstraint(constraint);
            return expression;
        }

        /*****************************************
         * Facade
         ****************************************/

        public int ListviewItemIndex
        {
            get
            {
                return BaseElement.AbsoluteSiblingTagIndex;
            }
        }

        public bool Selected 
        {
            get
            {
                // A substring test, so any class containing k-state-selected counts as selected;
                // KendoListView relies on this for its selection queries.
                return CssClass.Contains("k-state-selected");
            }
        }

        public void ClickItem()
        {
            MouseClick();
        }

        /*****************************************
         * AssignElement
         ****************************************/
        public override void AssignElement(Element e) 
        {
            base.AssignElement(e);

            if (this.ValidateControl() == true)
            {
                // The search starts at the parent element, with 2 as the depth argument.
                parentListView = BaseElement.Parent.CastIncludingAncestors<KendoListView>(2);
            }
        }

        /*****************************************
         * Initialize
         ****************************************/

        protected override void InitializeMatchExpression()
        {
            matchExpression = CreateLocator();
        }

    }
}
