namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// This class provides basic Group Header Row functionality for the RadGrid control.
    /// </summary>
    public class GridGroupHeader : HtmlTableRow
    {
        // Private fields
        private HtmlFindExpression groupHeaderLocator;

        /// <summary>
        /// Set in AssignElement when an input is found; null when the header uses the mobile
        /// button.
        /// </summary>
        private Element expandCollapseButton;
        private Element expandCollapseMobileButton;
        private string headerText;
        private int groupDataItemCount;

        /// <summary>
        /// Instantializes a new instance of this class. This constructor
        /// is usually not called explicity by users. It will be called when you
        /// call a .As(...) convertor method, or by the Actions class when you call
        /// Project.Dom.Locate or Project.DomNavigate methods.
        /// </summary>
        public GridGroupHeader()
        {
            this.InitializeGroupHeaderLocator();
        }

        /// <summary>
        /// Instantializes a new instance of this class with the LocatorExpression property of the Control class
        /// over the given Element instance. 
        /// <param name="element">Element instance to use.</param>
        /// </summary>
        public GridGroupHeader(Element element)
            : base(element)
        {
            this.InitializeGroupHeaderLocator();
        }

        /// <summary>
        /// The Find expression to use when locating the dom element that corresponds to 
        /// this Grid Group Header class instance.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.groupHeaderLocator;
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets the Header Text of the Group Header.
        /// </summary>
        public string HeaderText
        {
            get
            {
                return this.headerText;
            }
        }

        /// <summary>
        /// Gets the total Data Item count for the group. (Data Items associated with the Group 
        /// Header are those with Row tags that are after the Group Header Row and before the end of 
        /// the group - Group Header or Footer Row).
        /// </summary>
        public int GroupDataItemCount
        {
            get
            {
                // The count starts again on each read; the field only stores the last result.
                this.groupDataItemCount = 0;
                var current = this.BaseElement;

                do
                {
                    if (current.GetNextSibling() == null)
                        break;

                    // Any sibling that is not exactly rgGroupHeader is counted, and that includes
                    // a footer row that directly follows the header.
                    if (current.GetNextSibling().CssClassAttributeValue != "rgGroupHeader")
                    {
                        this.groupDataItemCount++;
                        current = current.GetNextSibling();
                    }
                }
                // The walk stops at the next group header, at a footer row, or at the last
                // sibling.
                while (current.GetNextSibling() != null
                    && current.GetNextSibling().CssClassAttributeValue != "rgGroupHeader"
                    && !current.GetNextSibling().CssClassAttributeValue.Contains("rgFooter"));

                return this.groupDataItemCount;
            }
        }

        /// <summary>
        /// Gets the total Data Item count for the group. (Data Items associated with the Group 
        /// Header are those with Row tags that are after the Group Header Row and before the end of 
        /// the group - Group Header or Footer Row). This method works only for Mobile version of Telerik RadGrid.
        /// </summary>
        [Obsolete("This method is obsolete. Use GroupDataItemCount instead.")]
        public int GroupDataItemCountMobile
        {
            get
            {
                this.groupDataItemCount = 0;
                var current = this.BaseElement;

                do
                {
                    if (current.GetNextSibling() == null)
                        break;

                    if (current.GetNextSibling().CssClassAttributeValue != "rgGroupHeader")
                    {
                        this.groupDataItemCount++;
                        current = current.GetNextSibling();
                    }
                }
                while (current.GetNextSibling() != null
                    && current.GetNextSibling().CssClassAttributeValue != "rgGroupHeader"
                    && !current.GetNextSibling().CssClassAttributeValue.Contains("rgFooter"));

                return this.groupDataItemCount;
            }
        }

        /// <summary>
        /// Gets if the Group Header is expanded.
        /// </summary>
        public bool Expanded
        {
            get
            {
                if(this.expandCollapseMobileButton != null)
                {
                    return expandCollapseMobileButton.CssClassAttributeValue.Contains("rgCollapse");
                }
                else
                {
                    // Throws NullReferenceException when neither button was found in
                    // AssignElement.
                    return expandCollapseButton.CssClassAttributeValue.Contains("rgCollapse");
                }
            }
        }

        /// <summary>
        /// Gets if the Group Header is expanded. This method works only for Mobile version of Telerik RadGrid.
        /// </summary>
        [Obsolete("This method is obsolete. Use Expanded instead.")]
        public bool ExpandedMobile
        {
            get
            {
                return expandCollapseMobileButton.CssClassAttributeValue.Contains("rgCollapse");
            }
        }

        #endregion

        /// <summary>
        /// Assigns the given Element instance to this GridGroupHeader invalidating the Gettee
        /// (calls base and populates instance properties).
        /// <param name="e">Element instance to use.</param>
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    foreach (HtmlTableCell cell in this.Cells)
                    {
                        // Only the first child node of each cell is checked for the toggle button.
                        if (cell.BaseElement.ChildNodes.Count > 0)
                        {
                            Element ele = cell.BaseElement.ChildNodes[0];
                            GridGroupExpandCollapseActionType actionType;

                            if (GridHelper.IsExpandCollapseButton(ele, out actionType))
                            {
                                this.expandCollapseButton = ele;
                                // The header text is taken from the cell right after the button
                                // cell; when the button is in the last cell, this indexer goes out
                                // of range and the error is rethrown.
                                this.headerText = this.Cells[cell.BaseElement.AbsoluteSiblingTagIndex + 1].InnerText;
                            }
                            if (GridHelper.IsExpandCollapseButtonMobile(ele, out actionType))
                            {
                                this.expandCollapseMobileButton = ele;
                                this.headerText = this.Cells[cell.BaseElement.AbsoluteSiblingTagIndex + 1].InnerText;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        /// <summary>
        /// Gets ASP.NET AJAX Control Assert which provides an additional set 
        /// of actions, verifications and synchronization options specifically for the RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Expand this Group Header if is not expanded.
        /// </summary>
        public void Expand()
        {
            // Clicks only when collapsed, so calling Expand on an open group does nothing.
            this.ExpandCollapse(!this.Expanded);
        }

        /// <summary>
        /// Collapse this Group Header if is expanded.
        /// </summary>
        public void Collapse()
        {
            // Clicks only when expanded, so calling Collapse on a closed group does nothing.
            this.ExpandCollapse(this.Expanded);
        }

        /// <summary>
        /// Expand this Group Header if is not expanded. This method works only for Mobile version of Telerik RadGrid.
        /// </summary>
        [Obsolete("This method is obsolete. Use Expand instead.")]
        public void ExpandMobile()
        {
            this.ExpandCollapseMobile(!this.ExpandedMobile);
        }

        /// <summary>
        /// Collapse this Group Header if is expanded. This method works only for Mobile version of Telerik RadGrid.
        /// </summary>
        public void CollapseMobile()
        {
            this.ExpandCollapseMobile(this.ExpandedMobile);
        }

        private void ExpandCollapse(bool click)
        {
            if (click)
            {
                if (this.expandCollapseButton != null)
                {
                    CommonHelper.GetControl(this.expandCollapseButton).Click();

                    // Refresh re-reads the row so Expanded shows the toggled class.
                    this.Refresh();
                }
                else
                {
                    // When no desktop button was found, the mobile button must be set, or this
                    // call throws.
                    this.expandCollapseMobileButton.As<HtmlButton>().MouseClick();

                    this.Refresh();
                }
            }
        }

        private void ExpandCollapseMobile(bool click)
        {
            if (click)
            {
                this.expandCollapseMobileButton.As<HtmlButton>().MouseClick();
                
                this.Refresh();
            }
        }

        #region Initialization
        private void InitializeGroupHeaderLocator()
        {
            //Initialize findExpression
            this.groupHeaderLocator = new HtmlFindExpression(
                "class=~rgGroupHeader",
                "tagname=tr");
        }
        #endregion
    }
}
