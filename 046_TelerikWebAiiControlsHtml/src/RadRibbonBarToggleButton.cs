/*
 * Narrows RadRibbonBarItem to toggle buttons. The locator requires the inner span's class to be
 * exactly rrbButtonMid rrbToggleButton, and Toggled and Toggle call the client toggled getter and
 * toggle method through CallMethod.
 */
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
    public class RadRibbonBarToggleButton : RadRibbonBarItem
    {
        /// <summary>
        /// This is separate from the base class's private field of the same name, and the
        /// LocatorExpression override below returns this one.
        /// </summary>
        private HtmlFindExpression expressionList;

        public RadRibbonBarToggleButton(Element element)
            : base(element)
        {
            InitializeRibbonBarToggleButtonLocator();
        }

        public RadRibbonBarToggleButton()
        {
            InitializeRibbonBarToggleButtonLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get { return this.expressionList; }
        }

        public bool Toggled
        {
            get { return this.CallMethod<bool>("get_toggled()"); }
        }
        
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        #region Public Methods
        
        public void Toggle()
        {
            this.CallMethod("toggle()");
        }

        #endregion // End of Public Methods
        
        #region Private Methods

        private void InitializeRibbonBarToggleButtonLocator()
        {
            // Initialize Find Expression
            HtmlFindExpression anchor = new HtmlFindExpression("class=~rrbButton", "tagname=a");
            // Unlike the base expression's partial match, the span class here must equal the full
            // value, so split, menu and plain buttons are not matched.
            HtmlFindExpression span = new HtmlFindExpression("class=rrbButtonMid rrbToggleButton", "tagname=span");

            // Add the span search as a search inside the anchor element, so if there are 2 spans which are direct childs of the li,
            // the search for the span will fail
            anchor.AddHierarchyConstraint(new HierarchyConstraint(span, 1));

            this.expressionList = anchor;
        }

        #endregion // End of Private Methods
    }
}
