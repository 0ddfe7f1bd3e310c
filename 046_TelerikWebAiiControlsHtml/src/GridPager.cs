using System;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the pager row of a grid table view; paging numbers are read from the table view
    /// resolved in AssignElement, so they fail until an element has been assigned.
    /// </summary>
    public class GridPager : HtmlTableRow
    {
        private HtmlFindExpression pagerLocator;
      private GridTableView tableView;
        /// <summary>
        /// Creates an instance of GridPager that has no locator defined. It is mainly used when a GridPager instance is creating via Find.AllByContainer
        /// method, otherwise, in order to be used in any other method, an element should be assigned (see AssignElement)
        /// </summary>
        public GridPager()
        {
            this.InitializeGridPagerLocator();
        }

        /// <summary>
        /// This constructor takes an ArtOfTest Element instance and wraps it by a GridPager instance
        /// </summary>
        /// <param name="element">The ArtOfTest Element to be wrapped by the current GridPager object</param>
        public GridPager(Element element) : base(element)
        {
            this.InitializeGridPagerLocator();
        }

        /// <summary>
        /// Returns an HtmlFindExpression representing the Pager locator
        /// </summary>
        public override IFindExpression LocatorExpression => this.pagerLocator;

      /// <summary>
      /// Gets the page size of the owning table view; like the other paging properties it throws
      /// while no element has been assigned.
      /// </summary>
      public int PageSize => this.tableView.PageSize;

      /// <summary>
        /// Gets the zero-based current page index of the GridPager
        /// </summary>
        public int CurrentPageIndex => this.tableView.CurrentPageIndex;

      /// <summary>
        /// Gets the total page count of the GridPager
        /// </summary>
        public int PageCount => this.tableView.PageCount;

      /// <summary>
        /// Gets the whole pager info text
        /// </summary>
      public string InfoText
        {
            get
            {
                // Refresh before searching so the text reflects the page after a postback or
                // client-side paging.
                this.Refresh();
                // The "=~" match is a partial class match, so a div whose class list merely
                // contains rgInfoPart is found; null is returned when no info part is rendered.
                var infoDiv = this.Find.ByAttributes<HtmlDiv>("class=~rgInfoPart");
                return infoDiv == null
                           ? null
                           : infoDiv.BaseElement.GetPreservedInnerText(true).Replace("&nbsp;", " ");
            }
        }

      /// <summary>
        /// Gets the current pager mode (i.e. NextPrev, Numeric, NextPrevAndNumeric, NextPrevNumericAndAdvanced)
        /// </summary>
        public string Mode
        {
            get
            {
                var cell = Find.ByAttributes<HtmlTableCell>("class=~rgPagerCell");
                // When the cell carries exactly the base class, the mode lives on its first child;
                // otherwise the mode is the extra class on the cell itself, e.g. "rgPagerCell
                // NextPrev" gives "NextPrev".
                if (cell.CssClass.Equals("rgPagerCell"))
                {
                    return cell.ChildNodes[0].CssClassAttributeValue;
                }
                return cell.CssClass.Replace("rgPagerCell", string.Empty).Trim();
            }
        }
      /// <summary>
      /// Use Mode instead.
      /// </summary>
      [Obsolete("This property is obsolete. Use Mode instead.")]
      public string LiteMode => Find.ByAttributes<HtmlTableCell>("class=~rgPagerCell").ChildNodes[0].CssClassAttributeValue;

      /// <summary>
      /// Resolves the owning table view. A pager table whose ID ends in "_Pager" is a separate
      /// table, so the view is looked up inside the grid by the ID with that suffix removed, e.g.
      /// "Grid1_ctl00_Pager" gives "Grid1_ctl00"; otherwise the pager table is the view itself.
      /// </summary>
      public override void AssignElement(Element e)
      {
        base.AssignElement(e);

        try
        {
          if (this.ValidateControl())
          {
            var pagerTable = this.Parent<HtmlTable>();
            if (pagerTable.ID.EndsWith("_Pager", StringComparison.Ordinal))
            {
              var grid = pagerTable.Parent<RadGrid>();
              var tableViewId = pagerTable.ID.Replace("_Pager", string.Empty);
              tableView = grid.Find.ById<GridTableView>(tableViewId);
            }
            else
            {
              tableView = pagerTable.BaseElement.As<GridTableView>();
            }
          }
        }
        catch (Exception e1)
        {
          // Record the failure, then rethrow so the caller still sees the original exception.
          this.AssignFailed(e1);
          throw;
        }
      }

        /// <summary>
        /// Gets an invocation proxy instance, which encapsulates an assert methods collection related to the current control 
        /// </summary>
        /// <returns>RadControlAssert</returns>
        public RadControlAssert ControlAssert() => new RadControlAssert(this);

      /// <summary>
        /// Loads the first result page of the Grid data table
        /// </summary>
        public void LoadFirstPageMobile()
        {
            Element byAttributes = Find.ByAttributes("class=~rgPageFirst");
            if (byAttributes == null)
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }
            // Mobile pager buttons may render as anchors or as buttons; any element type other
            // than an anchor is treated as a button.
            if (byAttributes.ElementType == ElementType.Anchor)
            {
                byAttributes.As<HtmlAnchor>().MouseClick();
            }
            else
            {
                byAttributes.As<HtmlButton>().MouseClick();
            }
        }

        /// <summary>
        /// Loads the last result page of the Grid data table
        /// </summary>
        public void LoadLastPageMobile()
        {
            Element byAttributes = Find.ByAttributes("class=~rgPageLast");
            if (byAttributes == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }
            if (byAttributes.ElementType == ElementType.Anchor)
            {
                byAttributes.As<HtmlAnchor>().MouseClick();
            }
            else
            {
                byAttributes.As<HtmlButton>().MouseClick();
            }
        }

        /// <summary>
        /// Loads the next result page of the Grid data table
        /// </summary>
        public void LoadNextPageMobile()
        {
            Element byAttributes = Find.ByAttributes("class=~rgPageNext");
            if (byAttributes == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }
            if (byAttributes.ElementType == ElementType.Anchor)
            {
                byAttributes.As<HtmlAnchor>().MouseClick();
            }
            else
            {
                byAttributes.As<HtmlButton>().MouseClick();
            }
        }

        /// <summary>
        /// Loads the previous result page of the Grid data table
        /// </summary>
        public void LoadPrevPageMobile()
        {
            Element byAttributes = Find.ByAttributes("class=~rgPagePrev");
            if (byAttributes == null)
            {
                throw new InvalidOperationException("No 'prev page' button to click on!");
            }
            if (byAttributes.ElementType == ElementType.Anchor)
            {
                byAttributes.As<HtmlAnchor>().MouseClick();
            }
            else
            {
                byAttributes.As<HtmlButton>().MouseClick();
            }
        }

        /// <summary>
        /// Loads the first page in the Pager, throwing when no first page button is rendered.
        /// </summary>
        public void LoadFirstPage()
        {
            Element element = Find.ByAttributes("class=~rgPageFirst");
            if (element == null)
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }
            // Prefer the typed control wrapper when one is registered for the element; otherwise
            // fall back to a mouse click on it as a plain button.
            if (CommonHelper.GetControl(element) == null)
            {
                element.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(element).Click();
            }
        }

        /// <summary>
        /// Loads the previous page in the Pager
        /// </summary>
        public void LoadPreviousPage()
        {
            Element element = Find.ByAttributes("class=~rgPagePrev");
            if (element == null)
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }
            if (CommonHelper.GetControl(element) == null)
            {
                element.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(element).Click();
            }
        }

        /// <summary>
        /// Loads the previous pages collection in the Pager (if any)
        /// </summary>
        public void LoadPreviousPages()
        {
          // The "..." links come in document order, so the first one moves to the earlier page
          // group.
          var element = GetNextPrevPagesLinks(this).FirstOrDefault();
          if (element != null)
          {
            element.Click();
          }
          else
          {
            throw new InvalidOperationException("No 'previous pages' button to click on!");
          }
        }

        /// <summary>
        /// Clicks the numbered page link whose first child's text equals pageNumber exactly;
        /// pageNumber is the displayed number, not the zero-based index, and only links currently
        /// shown in the numeric part can be found.
        /// </summary>
        public void LoadPage(int pageNumber)
        {
            HtmlAnchor linkToClick = Find.ByCustom<HtmlDiv>(div => div.CssClass.Contains("rgNumPart"))
                .Find.ByCustom<HtmlAnchor>(
                                         link =>
                                         link.BaseElement.ChildNodes[0].TextContent.Equals(pageNumber.ToString()));
            if (linkToClick != null)
            {
                linkToClick.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot locate a page number '" + pageNumber + "'!");
            }
        }

        /// <summary>
        /// Loads the next pages collection in the Pager (if any)
        /// </summary>
        public void LoadNextPages()
        {
          // The last "..." link moves to the later page group; when only one group link is shown,
          // both this and LoadPreviousPages click the same link.
          var element = GetNextPrevPagesLinks(this).LastOrDefault();
          if (element != null)
          {
            element.Click();
          }
          else
          {
            throw new InvalidOperationException("No 'next pages' button to click on!");
          }
        }

        /// <summary>
        /// Loads the next page in the Pager
        /// </summary>
        public void LoadNextPage()
        {
            Element element = Find.ByAttributes("class=~rgPageNext");
            if (element == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }
            if (CommonHelper.GetControl(element) == null)
            {
                // Unlike the other navigation methods this uses Click, not MouseClick, on the
                // fallback button.
                element.As<HtmlButton>().Click();
            }
            else
            {
                CommonHelper.GetControl(element).Click();
            }
        }

        /// <summary>
        /// Loads the last page in the Pager
        /// </summary>
        public void LoadLastPage()
        {
            Element element = Find.ByAttributes("class=~rgPageLast");
            if (element == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }
            if (CommonHelper.GetControl(element) == null)
            {
                element.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(element).Click();
            }
        }

        /// <summary>
        /// Clicks on the GoToPage button of the pager
        /// </summary>
        public void GoToPage()
        {
            AdvancedPagerButtonClick(GridAdvancedPagerActionType.GoToPage);
        }

        /// <summary>
        /// Clicks on the ChangePageSize button of the pager
        /// </summary>
        public void ChangePageSize()
        {
            AdvancedPagerButtonClick(GridAdvancedPagerActionType.ChangePageSize);
        }

      private static ReadOnlyCollection<HtmlAnchor> GetNextPrevPagesLinks(HtmlTableRow tableRow)
        {
          // Page group links are told apart from page numbers only by their first child's text
          // being exactly "...".
          return tableRow.Find.ByCustom<HtmlDiv>(div => div.CssClass.Contains("rgNumPart")).Find
            .AllByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].InnerText.Equals("..."));
        }

        private static Element GetAdvancedPagerButton(HtmlTableRow tableRow, GridAdvancedPagerActionType actionType)
        {
            // Any action type other than GoToPage selects the change page size button.
            var buttonId = actionType == GridAdvancedPagerActionType.GoToPage
                ? "_GoToPageLinkButton"
                : "_ChangePageSizeLinkButton";
            // Buttons are matched by ID suffix, since the rendered ID is prefixed with the naming
            // container's ID.
            return tableRow.Find.ByCustom<HtmlDiv>(div => div.CssClass.EndsWith("rgAdvPart", StringComparison.Ordinal)).
                Find.ByCustom(button => button.IdAttributeValue.EndsWith(buttonId, StringComparison.Ordinal));
        }

        private void AdvancedPagerButtonClick(GridAdvancedPagerActionType actionType)
        {
            Element buttonElement = GetAdvancedPagerButton(this, actionType);
            if (buttonElement == null)
            {
                throw new InvalidOperationException("Grid advanced pager button cannot be located!");
            }
            if (CommonHelper.GetControl(buttonElement) == null)
            {
                buttonElement.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(buttonElement).Click();
            }
        }

        private void InitializeGridPagerLocator()
        {
            // Matches tr elements whose class contains rgPager.
            this.pagerLocator = new HtmlFindExpression("class=~rgPager", "tagname=tr");
        }
    }
}
