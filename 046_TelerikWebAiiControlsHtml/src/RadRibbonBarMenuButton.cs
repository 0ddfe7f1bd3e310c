/*
 * Represents a menu button on a ribbon bar. Its locator takes an a element whose class contains
 * rrbButtonOut and constrains it by a span whose class is exactly rrbButtonMid rrbMenuButton,
 * which separates it from the split button that shares the outer class. Assignment caches the
 * rrbButtonText span, and Click acts on that span. Opened reads the live class, and ItemCount asks
 * the client object.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarMenuButton : RadRibbonBarItem
    {
        HtmlFindExpression expressionList;
        HtmlSpan spanElement;

        #region Constructors
        public RadRibbonBarMenuButton(Element element)
            : base(element)
        {
            InitializeRibbonBarMenuLocator();
        }

        public RadRibbonBarMenuButton()
        {
            InitializeRibbonBarMenuLocator();
        }
        #endregion

        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        #region Client Side API Methods

        /// <summary>
        /// Returns the opened state of the menu button.
        /// </summary>
        public bool Opened
        {
            get
            {
                // The rrbExpanded class on the outer element marks the menu as open; it is read on
                // each call, not cached.
                return BaseElement.CssClassAttributeValue.Contains("rrbExpanded");
            }
        }

        /// <summary>
        /// Gets the count of the items in the menu button.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return CallMethod<int>("get_items().get_count()");
            }
        }

        #endregion

        #region Basic Overrides
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                this.spanElement = this.Find.ByAttributes<HtmlSpan>("class=~rrbButtonText");
            }
        }

        /// <summary>
        /// Clicks the text span cached in AssignElement, which is set only when the element
        /// validated.
        /// </summary>
        public override void Click()
        {
            this.spanElement.Click();
        }

        #endregion

        #region Init Helpers
        private void InitializeRibbonBarMenuLocator()
        {
            // The child expression has no ~, so the span's class must equal this text exactly
            // rather than merely contain it.
            HtmlFindExpression ParentExpression = new HtmlFindExpression("class=~rrbButtonOut", "tagname=a");
            HtmlFindExpression ChildExpression = new HtmlFindExpression("class=rrbButtonMid rrbMenuButton", "tagname=span");
            ParentExpression.AddHierarchyConstraint(new HierarchyConstraint(ChildExpression, 1));
            this.expressionList = ParentExpression;
        }
        #endregion
    }
}
