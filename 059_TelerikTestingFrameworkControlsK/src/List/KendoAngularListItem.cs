/*
 * Wraps one item of a kendo-list and reports its position, text, value, selection and focus from
 * the underlying element. The match expression picks the item class according to whether
 * TelerikComponentsVersion is below 10000. It also requires a kendo-list element through a
 * hierarchy constraint, and this is how KendoAngularList finds its items. Select clicks the item
 * either with a real mouse click or by running click() in the browser.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.List
{
    public class KendoAngularListItem : KendoAngularContainerControlBase
    {
        public KendoAngularListItem()
            : base()
        {
        }

        public KendoAngularListItem(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
        }

        public int Index
        {
            // Position among siblings that have the same tag, as the element reports it.
            get { return this.BaseElement.AbsoluteSiblingTagIndex; }
        }

        public string Text
        {
            get { return this.BaseElement.InnerText; }
        }

        public string Value
        {
            get
            {
                // The id attribute is parsed by GetValueFromId. A null BaseElement passes null,
                // which gives an empty value.
                return GetValueFromId(this.BaseElement?.IdAttributeValue);
            }
        }

        public bool IsSelected
        {
            // Substring test on the class attribute, so any class text containing k-state-selected
            // counts.
            get { return this.BaseElement.CssClassAttributeValue.IndexOf("k-state-selected") != -1; }
        }

        public bool IsFocused
        {
            get { return this.BaseElement.CssClassAttributeValue.IndexOf("k-state-focused") != -1; }
        }

        public void Select(bool simulateRealClick)
        {
            if (simulateRealClick)
            {
                this.MouseClick();
                return;
            }
            // CallMethod runs click() in the page, which fires the element's click without moving
            // the mouse.
            this.CallMethod<string>("click()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression findClause=null;

            if ((int) TelerikComponentsVersion < 10000)
            {
                findClause = new HtmlFindExpression("class=~k-list-item");
            }
            else
            {
                findClause = new HtmlFindExpression("class=~k-item");
            }

            // The hierarchy constraint pairs a kendo-list expression with offset -3, so items are
            // matched only in relation to a list element.
            HierarchyConstraint hierarchyConstraint = new HierarchyConstraint(new HtmlFindExpression("tagname=kendo-list"),new int[]{-3});
            findClause.AddHierarchyConstraint(hierarchyConstraint);
            this.matchExpression = findClause;
        }

        private string GetValueFromId(string id)
        {
            // Null, empty and the literal text undefined all give an empty value.
            if (string.IsNullOrEmpty(id) || id=="undefined")
            {
                return string.Empty;
            }
            var result=string.Empty;
            // Splits the id on hyphens and rejoins the pieces from the sixth onward. For example,
            // an id with pieces a, b, c, d, e, 42 returns 42, and a-b-c-d-e-x-y returns x-y. An id
            // with five or fewer pieces returns an empty string.
            var splitResult = id.Split(new char[] { '-' });
            var expectedMinimumLength = 5;
            if (splitResult.Length>expectedMinimumLength)
            {
                result += splitResult[expectedMinimumLength];
                for (int i = expectedMinimumLength+1; i < splitResult.Length; i++)
                {
                    result = result + "-" + splitResult[i];
                }
            }

            return result;
        }
    }
}
