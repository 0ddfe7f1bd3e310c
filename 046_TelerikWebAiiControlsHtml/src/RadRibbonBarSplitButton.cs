/*
 * Represents a split button on a ribbon bar. It is located like the menu button but constrained by
 * a span whose class is exactly rrbButtonMid rrbSplitButton. Assignment caches the rrbIcon span,
 * and Click acts on that icon. The open state is read from the live class, while the selection
 * setting, selected index and item count come from client-side calls.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarSplitButton : RadRibbonBarItem
    {
        HtmlFindExpression expressionList;
        HtmlSpan spanElement;
        HtmlSpan iconElement;

        #region Constructors
        public RadRibbonBarSplitButton(Element element)
            : base(element)
        {
            InitializeRibbonBarSplitButtonLocator();
        }

        public RadRibbonBarSplitButton()
        {
            InitializeRibbonBarSplitButtonLocator();
        }
        #endregion

        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        #region Client Side API Methods
        /// <summary>
        /// Returns the opened state of the split button.
        /// </summary>
        public bool Opened
        {
            get
            {
                // Open is signalled by rrbExpanded in the outer element's class, read afresh on
                // each call.
                return BaseElement.CssClassAttributeValue.Contains("rrbExpanded");
            }
        }

        /// <summary>
        /// Gets the value specifying whether to enable button selection.
        /// </summary>
        public bool EnableButtonSelection
        {
            get
            {
                return CallMethod<bool>("get_enableButtonSelection()");
            }
        }

        /// <summary>
        /// Gets the selected index of the split button.
        /// </summary>
        public int SelectedButtonIndex
        {
            get
            {
                // The value comes straight from the client-side get_selectedButtonIndex call, with
                // no check against ItemCount.
                return CallMethod<int>("get_selectedButtonIndex()");
            }
        }

        /// <summary>
        /// Gets the count of the items in the split button.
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
                // The icon span is located once here and used by Click.
                this.iconElement = this.Find.ByAttributes<HtmlSpan>("class=~rrbIcon");
            }
        }

        public override void Click()
        {
            // Clicks the icon span rather than a text span, unlike the menu button, which clicks
            // its rrbButtonText span.
            this.iconElement.Click();
        }

        #endregion

        #region Init Helpers
        private void InitializeRibbonBarSplitButtonLocator()
        {
            HtmlFindExpression ParentExpression = new HtmlFindExpression("class=~rrbButtonOut", "tagname=a");
            // This exact child class is what tells a split button apart from a menu button, whose
            // child span carries rrbMenuButton instead.
            HtmlFindExpression Childexpression = new HtmlFindExpression("class=rrbButtonMid rrbSplitButton", "tagname=span");
            ParentExpression.AddHierarchyConstraint(new HierarchyConstraint(Childexpression, 1));
            this.expressionList = ParentExpression;
        }
        #endregion
    }
}
