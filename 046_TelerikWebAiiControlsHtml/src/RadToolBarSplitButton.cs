using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadToolBarSplitButton element.
    /// </summary>
    public class RadToolBarSplitButton : RadToolBarItem
    {
        #region Members
        private HtmlFindExpression expressionList;

        private int index;
        #endregion

        #region Constructors
        // Constructors
        /// <summary>
        /// Creates an instance of a RadToolBarSplitButton
        /// </summary>
        /// <param name="element">The html element</param>
        public RadToolBarSplitButton(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            // Initializes the control's find expression
            InitializeToolBarSplitButtonLocator();
        }
        /// <summary>
        /// Creates an instance of a RadToolBarSplitButton
        /// </summary>
        public RadToolBarSplitButton()
        {
            // Initializes the control's find expression
            InitializeToolBarSplitButtonLocator();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the find expression used to locate an element in its page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        /// <summary>
        /// Gets whether the current RadToolBarSplitButton has expanded its drop down menu.
        /// </summary>
        public bool DropDownVisible
        {
            get
            {
                // Either expanded class name marks the drop-down as open.
                return this.CssClass.Contains("rtbSplBtnExpanded") || this.CssClass.Contains("rtbExpanded");
            }
        }

        /// <summary>
        /// Gets the count of the available buttons.
        /// </summary>
        public int ButtonCount
        {
            get
            {
                return this.CallMethod<int>("get_buttons().get_count()");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must be overridden in derived classes and sets the underlying element object.
        /// </summary>
        /// <param name="e">The html element.</param>
        public override void AssignElement(Element e)
        {

            // Evaluate for clientside type
            if (!this.expressionList.Match(e))
            {
                // Once an element fails the first expression, the instance keeps the
                // rtbItem-with-split-span expression from then on.
                this.index = 1;
                this.InitializeToolBarSplitButtonLocator();
            }

            base.AssignElement(e);

            this.ValidateControl();
        }

        /// <summary>
        /// Index 0 matches li.rtbSplBtn, and index 1 matches an li.rtbItem whose first child is a
        /// split-button span.
        /// </summary>
        private void InitializeToolBarSplitButtonLocator()
        {
            // Evaluate for web client type
            HtmlFindExpression exprEvaluate = new HtmlFindExpression(
                new string[] { 
                    "class=~rtbSplBtn",
                    "tagname=li"
            });

            HtmlFindExpression expr = new HtmlFindExpression(
               new string[] { 
                    "class=~rtbItem",
                    "tagname=li"
            });

            HtmlFindExpression exprChild = new HtmlFindExpression(
               new string[] { 
                    "class=~rtbButton rtbSplitButton",
                    "tagname=span"
            });

            // Since we are stacking both <span> AND <a> in the markup,
            // we need to specify that we only want to locate a <span> child element.
            expr.AddHierarchyConstraint(new HierarchyConstraint(exprChild, new int[] { 1 }));

            if (this.index == 0)
            {
                this.expressionList = exprEvaluate;
            }
            else if (this.index == 1)
            {
                this.expressionList = expr;
            }
        }
        #endregion
    }
}
