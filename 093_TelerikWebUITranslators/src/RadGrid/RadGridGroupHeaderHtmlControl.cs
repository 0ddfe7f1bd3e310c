/*
 * Wraps a grid group header row for test automation. The locator matches tr elements whose class
 * matches the group header class. AssignElement scans the row's cells for the expand/collapse
 * button and keeps it, along with the text of the cell right after it as the header text. Expanded
 * reads the stored button's class, and Expand and Collapse click it only when the state differs
 * from the one asked for.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class RadGridGroupHeaderHtmlControl : HtmlTableRow
    {
        private FindParam groupHeaderLocator = null;
        /// <summary>
        /// Set only by AssignElement; it stays null when no cell's first child is an
        /// expand/collapse button, and Expanded then throws on it.
        /// </summary>
        private Element expandCollapseButton;
        string headerText;

        #region Constructors - Destructor

        public RadGridGroupHeaderHtmlControl()
        {
            InitializeGroupHeaderLocator();
        }

        public RadGridGroupHeaderHtmlControl(Element element)
            : base(element)
        {
            InitializeGroupHeaderLocator();
        }

        #endregion Constructors - Destructor

        #region Properties

        public override FindParam Locator
        {
            get { return groupHeaderLocator; }
        }

       
        public string HeaderText
        {
            get { return headerText; }
        }

        public bool Expanded
        {
            // True only when the class attribute is exactly rgCollapse; a missing attribute gives
            // an empty string and so false.
            get { return expandCollapseButton.GetAttributeValueOrEmpty("class").Equals("rgCollapse"); }
        }
        #endregion Properties

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    foreach (HtmlTableCell cell in Cells)
                    {

                        // Only the first child node of each cell is tested, and if several cells
                        // match, the last one found wins.
                        if (cell.BaseElement.ChildNodes.Count > 0)
                        {
                            Element childElement = cell.BaseElement.ChildNodes[0];
                            GroupExpandCollapseActionType actionType;
                            if (GridGroupHeaderTranslator.IsExpandCollapseButton(childElement, out actionType))
                            {
                                expandCollapseButton = childElement;
                                // The header text comes from the next cell; a button in the last
                                // cell makes this index run past the row, and the exception goes
                                // through the catch below.
                                headerText = Cells[cell.CellIndex + 1].InnerText;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // AssignFailed is told first, then the exception is rethrown so the caller still
                // sees it.
                AssignFailed(ex);
                throw;
            }
        }

        #region Facades

        public Common.RadAssertString AssertString()
        {
            return new Common.RadAssertString(this);
        }

        #endregion Facades

        #region Methods

        public void Expand()
        {
            if (!Expanded)
            {
                ExpandCollapse();
            }
        }

        public void Collapse()
        {
            if (Expanded)
            {
                ExpandCollapse();
            }
        }

        private void ExpandCollapse()
        {
            // The button is clicked through the input wrapper that matches its type; any other
            // input type leaves the state unchanged.
            switch (expandCollapseButton.InputElementType)
            {
                case InputElementType.Button:
                    expandCollapseButton.As<HtmlInputButton>().Click();
                    break;
                case InputElementType.Submit:
                    expandCollapseButton.As<HtmlInputSubmit>().Click();
                    break;
                case InputElementType.Image:
                    expandCollapseButton.As<HtmlInputImage>().Click();
                    break;
            }
        }
        #endregion Methods

        private void InitializeGroupHeaderLocator()
        {
            groupHeaderLocator = new FindParam(new string[] { string.Format("class=~{0}",GridGroupHeaderCssClasses.GroupHeader_) });
            groupHeaderLocator.TagName = "tr";
        }
    }
}
