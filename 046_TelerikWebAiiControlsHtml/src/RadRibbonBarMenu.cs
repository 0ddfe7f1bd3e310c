/*
 * Represents a ribbon bar menu button in a web page for test automation. Both constructors build a
 * locator that finds an anchor whose class contains rrbButtonOut and ties it to a span with the
 * exact class pair rrbButtonMid rrbMenuButton. Once an element is assigned, the button-text span
 * inside it is looked up and used as the click target. State and item count are read from the live
 * page.
 */
namespace Telerik.WebAii.Controls.Html
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Win32.Dialogs;

    public class RadRibbonBarMenu : RadRibbonBarItem
    {
        #region Fields

        /// <summary>
        /// Locator built by the constructors and returned by LocatorExpression.
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Stays null until AssignElement runs and ValidateControl succeeds.
        /// </summary>
        private HtmlSpan spanElement;

        #endregion Fields

        public RadRibbonBarMenu(Element element)
            : base(element)
        {
            InitializeRibbonBarMenuLocator();
        }

        public RadRibbonBarMenu()
        {
            InitializeRibbonBarMenuLocator();
        }

        #region Properties
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        /// <devdoc>
        /// Determines whether the Ribbon is expanded.
        /// </devdoc>
        public bool Opened
        {
            get
            {
                string s = this.BaseElement.CssClassAttributeValue;

                // A plain substring check, so a class value such as "rrbButton rrbExpanded"
                // returns true.
                return s.Contains("rrbExpanded");
            }
        }

        public int ItemCount
        {
            get
            {
                // Runs the client-side call chain on the control and converts its result to an
                // int.
                return this.CallMethod<int>("get_items().get_count()");
            }
        }
        #endregion

        public override void AssignElement(Element e)
        {
            // Call the base first
            base.AssignElement(e);

            // The base call must run first so that Find searches inside the newly assigned
            // element.
            if (this.ValidateControl())
            {
                // Search for the button text
                spanElement = this.Find.ByAttributes<HtmlSpan>(
                    "class=~rrbButtonText");
            }
        }

        #region Methods

        public override void Click()
        {
            // Depends on the span found in AssignElement.
            spanElement.Click();
        }
        #endregion Methods

        #region Private Methods
        /// <summary>
        /// Initialize <a>
        /// class = rrbButtonOut
        /// tagName = a
        /// class = rrbButtonMid rrbMenuButton
        /// tagName = span
        /// </summary>
        private void InitializeRibbonBarMenuLocator()
        {
            HtmlFindExpression findExpressionA = new HtmlFindExpression(
                "class=~rrbButtonOut",
                "tagname=a");
            HtmlFindExpression findExpressionSpanOut = new HtmlFindExpression(
                "class=rrbButtonMid rrbMenuButton",
                "tagname=span");
            // Adds the span expression as a hierarchy constraint on the anchor expression.
            findExpressionA.AddHierarchyConstraint(
                new HierarchyConstraint(findExpressionSpanOut, new int[] { 1 }));

            this.expressionList = findExpressionA;
        }
        #endregion
    }
}
