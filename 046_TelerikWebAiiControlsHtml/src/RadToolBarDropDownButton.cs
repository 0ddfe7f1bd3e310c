using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadToolBarDropDownButton element.
    /// </summary>
    public class RadToolBarDropDownButton : RadToolBarItem
    {
        #region Members
        private HtmlFindExpression expressionList;

        private int index;
        #endregion

        #region Constructors
        // Constructors
        /// <summary>
        /// Creates an instance of a RadToolBarDropDownButton
        /// </summary>
        /// <param name="element">The html element</param>
        public RadToolBarDropDownButton(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            // Initializes the control's find expression
            InitializeToolBarDropDownButtonLocator();
        }

        /// <summary>
        /// Creates an instance of a RadToolBarDropDownButton
        /// </summary>
        public RadToolBarDropDownButton()
        {
            // Initializes the control's find expression
            InitializeToolBarDropDownButtonLocator();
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
        /// Gets whether the current RadToolBarDropDownButton has expanded its drop down menu.
        /// </summary>
        public bool DropDownVisible
        {
            get
            {
                // Both class names are checked, so either markup variant counts as expanded.
                return this.CssClass.Contains("rtbDropDownExpanded") || this.CssClass.Contains("rtbExpanded");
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
                // An element that fails the first expression switches this instance to the
                // item-with-child-span expression for good; index never goes back to 0.
                this.index = 1;
                this.InitializeToolBarDropDownButtonLocator();
            }

            base.AssignElement(e);
            this.ValidateControl();
        }

        /// <summary>
        /// Index 0 selects the li.rtbDropDown expression, and index 1 selects an li.rtbItem whose
        /// first child is a menu-button span.
        /// </summary>
        private void InitializeToolBarDropDownButtonLocator()
        {
            // Evaluate for web client type
            HtmlFindExpression exprEvaluate = new HtmlFindExpression(
                new string[] { 
                    "class=~rtbDropDown",
                    "TagName=li"
            });

            HtmlFindExpression expr = new HtmlFindExpression(
               new string[] { 
                    "class=~rtbItem",
                    "tagname=li", 
            });

            HtmlFindExpression exprChild = new HtmlFindExpression(
               new string[] { 
                    "class=~rtbButton rtbMenuButton",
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
