/*
 * Drives the pager row of a tree list in browser automation tests. A row is matched as a tr whose
 * class contains rtlPager, and AssignElement then captures the owning RadTreeList, which the page
 * index and pager mode properties read from. Each click method looks up its target inside the row
 * at call time, clicks it, and throws InvalidOperationException when nothing matches. Numbered and
 * ellipsis links are searched inside the div whose class contains rtlNumPart. The two advanced
 * pager buttons go through one helper that maps the action type to an id suffix.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Provides common actions and verifications for the TreeListPager control.
    /// </summary>
    public class TreeListPager : HtmlTableRow
    {
        private HtmlFindExpression pagerLocator;
        private HtmlAnchor currentPageLink;
        private HtmlTableCell pagerCell;
        private RadNumericTextBox goToInput;
        private HtmlSpan sliderPagerLabel;
        /// <summary>
        /// Set only in AssignElement, and only after validation succeeds. CurrentPageIndex and Mode
        /// read it, so they depend on an element having been assigned first.
        /// </summary>
        private RadTreeList treeList;        

        #region Constructors

        public TreeListPager()
        {
            // Both constructors build the locator, so LocatorExpression returns a non-null
            // expression whether or not an element is supplied.
            InitializeTreeListPageLocator();
        }

        public TreeListPager(Element element)
            : base(element)
        {
            InitializeTreeListPageLocator();
        }

        #endregion

        #region Properties

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return pagerLocator;
            }
        }

        /// <summary>
        /// Returns the number of the current page.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {                
                return treeList.CurrentPageIndex;
            }
        }

        /// <summary>
        /// Returns the mode of the pagination of the control.
        /// </summary>
        public string Mode
        {
            get 
            {
                return treeList.PagerMode;
            }
        }

        #endregion

        #region Public Methods

        public override void AssignElement(Element e)
        {
            // The base assignment runs first so that ValidateControl and the Find calls below act
            // on the new element. The child lookups and the parent lookup happen only when
            // validation returns true.
            base.AssignElement(e);
            try
            {
                if (base.ValidateControl())
                {
                    currentPageLink = Find.ByAttributes<HtmlAnchor>("class=~rtlCurrentPage");
                    pagerCell = Find.ByAttributes<HtmlTableCell>("class=~rtlPagerCell");
                    goToInput = Find.ById<RadNumericTextBox>("~_GoToPageTextBox");
                    sliderPagerLabel = Find.ByAttributes<HtmlSpan>("class=~rtlPagerLabel");
                    treeList = Parent<RadTreeList>();                   
                }
            }
            catch (Exception ex)
            {
                // Reports the failure through AssignFailed, then rethrows with a bare throw so the
                // caller sees the original exception and stack trace.
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Provides asserts that verify the state of the Ajax control.
        /// You can therefore check the state returned by the asserts.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            // Wraps this pager in a RadControlAssert for state verifications.
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Loads a specific number page in the pager.
        /// </summary>
        /// <param name="pageNumber">The number of the page that will be loaded.</param>
        public void LoadPage(int pageNumber)
        {
            // Searches the rtlNumPart div for an anchor whose first child node, read as a span,
            // has text exactly equal to the number. For example, LoadPage(3) matches a link whose
            // span reads "3" but not one reading " 3" or "30".
            HtmlAnchor element = Find.ByCustom<HtmlDiv>(div =>
                div.CssClass.Contains("rtlNumPart")).Find.ByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].As<HtmlSpan>().TextContent.Equals(pageNumber.ToString()));

            if (element != null)
            {
                element.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot locate a page number '" + pageNumber.ToString() + "'!");
            }
        }

        /// <summary>
        /// Clicks the first page button.
        /// </summary>
        public void LoadFirstPage()
        {
            // The ~ operator matches the class as a substring, so any element in the row carrying
            // rtlPageFirst among its classes qualifies. The click goes through the control that
            // CommonHelper.GetControl returns for that element.
            Element element = Find.ByAttributes("class=~rtlPageFirst");
            if (element == null)
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }
            CommonHelper.GetControl(element).Click();
        }

        /// <summary>
        /// Clicks the first page button.
        /// </summary>
        public void LoadLiteFirstPage()
        {
            // The Lite variants require the substring "rtlActionButton rtlPageFirst", in that
            // order, inside the class attribute. They click the match directly as an HtmlButton
            // instead of going through CommonHelper.
            HtmlControl element = Find.ByAttributes<HtmlButton>("class=~rtlActionButton rtlPageFirst");
            if (element == null)        
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }
            element.Click();        
        }

        /// <summary>
        /// Clicks the previous page button.
        /// </summary>
        public void LoadPreviousPage()
        {
            // Same lookup and click pattern as LoadFirstPage, keyed on the rtlPagePrev class.
            Element element = Find.ByAttributes("class=~rtlPagePrev");
            if (element == null)
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }
            CommonHelper.GetControl(element).Click();
        }

        /// <summary>
        /// Clicks the previous page button.
        /// </summary>
        public void LoadLitePreviousPage()
        {
            // Same pattern as LoadLiteFirstPage, requiring "rtlActionButton rtlPagePrev" in the
            // class attribute.
            HtmlControl element = Find.ByAttributes<HtmlButton>("class=~rtlActionButton rtlPagePrev");

            if (element == null)
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }
            element.Click();
        }

        /// <summary>
        /// Clicks the next page button.
        /// </summary>
        public void LoadNextPage()
        {
            // Same lookup and click pattern as LoadFirstPage, keyed on the rtlPageNext class.
            Element element = Find.ByAttributes("class=~rtlPageNext");
            if (element == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }
            CommonHelper.GetControl(element).Click();
        }

        /// <summary>
        /// Clicks the next page button.
        /// </summary>
        public void LoadLiteNextPage()
        {
            HtmlControl element = Find.ByAttributes<HtmlButton>("class=~rtlActionButton rtlPageNext");
            if (element == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }
            element.Click();
        }

        /// <summary>
        /// Clicks the last page button.
        /// </summary>
        public void LoadLastPage()
        {
            // Same lookup and click pattern as LoadFirstPage, keyed on the rtlPageLast class.
            Element element = Find.ByAttributes("class=~rtlPageLast");
            if (element == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }
            CommonHelper.GetControl(element).Click();
        }

        /// <summary>
        /// Clicks the last page button.
        /// </summary>
        public void LoadLiteLastPage()
        {
            HtmlControl element = Find.ByAttributes<HtmlButton>("class=~rtlActionButton rtlPageLast");
            if (element == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }
            element.Click();
        }

        /// <summary>
        /// Clicks the previous pages button.
        /// </summary>
        public void LoadPreviousPages()
        {
            // The ellipsis links come back in document order, and the first one is taken as the
            // previous-pages link. When only one "..." link is present, this method and
            // LoadNextPages both click that same link.
            HtmlAnchor element = GetNextPrevPagesLinks(this).FirstOrDefault();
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
        /// Clicks the next pages button.
        /// </summary>
        public void LoadNextPages()
        {
            // Takes the last ellipsis link as the next-pages link. With no ellipsis links,
            // LastOrDefault yields null and the exception below is thrown.
            HtmlAnchor element = GetNextPrevPagesLinks(this).LastOrDefault();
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
        /// Loads a specific number page in the pager.
        /// </summary>
        /// <param name="pageNumber">The number of the page that will be loaded.</param>
        public void LoadLitePage(int pageNumber)
        {
            // Unlike LoadPage, this compares the anchor's whole text content rather than its first
            // child span, so it also matches links whose number is not inside a leading span
            // element.
            HtmlAnchor element = Find.ByCustom<HtmlDiv>(div =>
                div.CssClass.Contains("rtlNumPart")).Find.ByCustom<HtmlAnchor>(link => link.BaseElement.TextContent.Equals(pageNumber.ToString()));

            if (element != null)
            {
                element.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot locate a page number '" + pageNumber.ToString() + "'!");
            }
        }

        /// <summary>
        /// Clicks the go to page button of the advanced pager.
        /// </summary>
        public void GoToPage()
        {
            AdvancedPagerButtonClick(TreeListAdvancedPagerActionType.GoToPage);
        }

        /// <summary>
        /// Clicks the change page size button of the advanced pager.
        /// </summary>
        public void ChangePageSize()
        {
            AdvancedPagerButtonClick(TreeListAdvancedPagerActionType.ChangePageSize);
        }
        #endregion

        #region Private Methods

        private static ReadOnlyCollection<HtmlAnchor> GetNextPrevPagesLinks(HtmlTableRow tableRow)
        {
            // Collects every anchor in the rtlNumPart div whose first child span text is exactly
            // "...". The callers then pick the first or the last of them.
            return tableRow.Find.ByCustom<HtmlDiv>(div =>
                div.CssClass.Contains("rtlNumPart"))
                .Find.AllByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].As<HtmlSpan>().TextContent.Equals("..."));
        }

        private static ReadOnlyCollection<HtmlAnchor> GetLiteNextPrevPagesLinks(HtmlTableRow tableRow)
        {
            return tableRow.Find.ByCustom<HtmlDiv>(div =>
                div.CssClass.Contains("rtlNumPart"))
                .Find.AllByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].As<HtmlSpan>().TextContent.Equals("..."));
        }

        private static Element GetAdvancedPagerButton(HtmlTableRow tableRow, TreeListAdvancedPagerActionType actionType)
        {
            // GoToPage maps to the _GoToPageLinkButton suffix, and every other action type maps to
            // _ChangePageSizeLinkButton.
            string buttonId = actionType == TreeListAdvancedPagerActionType.GoToPage ? "_GoToPageLinkButton" : "_ChangePageSizeLinkButton";

            // Both tests use ordinal EndsWith: the div's full class string must end in rtlAdvPart,
            // and the button id must end in the suffix. For example, an id ending in
            // _GoToPageLinkButton matches whatever prefix precedes it.
            return tableRow.Find.ByCustom<HtmlDiv>(div => div.CssClass.EndsWith("rtlAdvPart", StringComparison.Ordinal)).Find.ByCustom(button => button.IdAttributeValue.EndsWith(buttonId, StringComparison.Ordinal));
        }

        private void AdvancedPagerButtonClick(TreeListAdvancedPagerActionType actionType)
        {
            Element element = GetAdvancedPagerButton(this, actionType);

            if (element == null)
            {
                throw new InvalidOperationException("Advanced pager button cannot be located!");
            }

            // When CommonHelper.GetControl yields no wrapper for the element, it is clicked as an
            // HtmlButton with a mouse click; otherwise the wrapper's Click is used.
            if (CommonHelper.GetControl(element) == null)
            {
                element.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(element).Click();
            }
        }

        private void InitializeTreeListPageLocator()
        {
            // Matches any tr whose class contains rtlPager, with no hierarchy constraint on where
            // the row sits.
            pagerLocator = new HtmlFindExpression(
                "class=~rtlPager",
                "tagname=tr");
        }

        #endregion
    }
}
