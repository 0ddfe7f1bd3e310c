/*
 * Drives the pager row of a pivot grid in browser tests: the row is a tr whose class contains
 * rpgPager, and each public method searches inside that row for one pager element and clicks it.
 * The element is matched by CSS class, link text or id suffix. The first, previous and next
 * buttons share one click pattern. The numeric and ellipsis links are searched for in the
 * rpgNumPart div, and the go-to-page and page-size buttons share a helper that looks in the
 * advanced part. No page number is stored: each call searches the current markup afresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    public class PivotGridPager : HtmlTableRow
    {
        /// <summary>
        /// Returned by LocatorExpression. The ~ makes the class test a partial match, so a row
        /// whose class lists rpgPager among other classes still qualifies.
        /// </summary>
        HtmlFindExpression pagerLocator;
        /// <summary>
        /// Enclosing pivot grid, filled in by AssignElement only when the row passes validation.
        /// </summary>
        RadPivotGrid pivotGrid;

        /// <summary>
        /// Both constructors build the locator, so LocatorExpression has a value whichever
        /// constructor is used.
        /// </summary>
        public PivotGridPager()
        {
            InitializePivotGridPagerLocator();
        }

        public PivotGridPager(Element element)
            : base(element)
        {
            InitializePivotGridPagerLocator();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return pagerLocator;
            }
        }

        /// <summary>
        /// Binds the row, then resolves the parent grid if the row validates. Any exception is
        /// first reported through AssignFailed and then rethrown unchanged, so callers still see
        /// the original error.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    pivotGrid = this.Parent<RadPivotGrid>();
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        #region AssertThat

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region PivotGridPager Buttons Clickers

        /// <summary>
        /// Tries the button's own control wrapper first and clicks it. If there is none, it wraps
        /// the element as an HtmlButton and uses a mouse click, and only when neither is available
        /// does it throw. LoadPreviousPage and LoadNextPage use the same order.
        /// </summary>
        public void LoadFirstPage()
        {
            var firstPageButtonElement = Find.ByAttributes("class=~rpgPageFirst");

            if (firstPageButtonElement.GetControl() != null)
            {
                firstPageButtonElement.GetControl().Click();
            }
            else if (firstPageButtonElement.As<HtmlButton>() != null)
            {
                firstPageButtonElement.As<HtmlButton>().MouseClick();
            }
            else
            {
                throw new InvalidOperationException("No 'first page' button to click on!");
            }
        }

        public void LoadPreviousPage()
        {
            var previousPageButtonElement = Find.ByAttributes("class=~rpgPagePrev");

            if (previousPageButtonElement.GetControl() != null)
            {
                previousPageButtonElement.GetControl().Click();
            }
            else if (previousPageButtonElement.As<HtmlButton>() != null)
            {
                previousPageButtonElement.As<HtmlButton>().MouseClick();
            }
            else
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }
        }

        /// <summary>
        /// Takes the first ellipsis link in the numeric part as the one that leads back to earlier
        /// pages, while LoadNextPages takes the last one. Throws when no ellipsis link is present.
        /// </summary>
        public void LoadPreviousPages()
        {
            HtmlAnchor prevPagesLink = GetNextPrevPagesLinks(this).FirstOrDefault();

            if (prevPagesLink != null)
            {
                prevPagesLink.Click();
            }
            else
            {
                throw new InvalidOperationException("No 'previous pages' button to click on!");
            }
        }

        /// <summary>
        /// Looks inside the rpgNumPart div for the link whose first child node's text equals the
        /// page number's decimal text, so 3 is looked up as "3". The comparison is exact, so any
        /// extra whitespace in that text would prevent a match.
        /// </summary>
        public void LoadPage(int pageNumber)
        {
            HtmlAnchor pageLink = Find
                .ByCustom<HtmlDiv>(div => div.CssClass.Contains("rpgNumPart"))
                .Find.ByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].TextContent.Equals(pageNumber.ToString()));

            if (pageLink != null)
            {
                pageLink.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot locate a page number '" + pageNumber + "'!");
            }
        }

        /// <summary>
        /// Counterpart of LoadPreviousPages that takes the last ellipsis link instead of the first.
        /// </summary>
        public void LoadNextPages()
        {
            HtmlAnchor nextPagesLink = GetNextPrevPagesLinks(this).LastOrDefault();

            if (nextPagesLink != null)
            {
                nextPagesLink.Click();
            }
            else
            {
                throw new InvalidOperationException("No 'next pages' button to click on!");
            }
        }

        public void LoadNextPage()
        {
            var nextPageButtonElement = Find.ByAttributes("class=~rpgPageNext");

            if (nextPageButtonElement.GetControl() != null)
            {
                nextPageButtonElement.GetControl().Click();
            }
            else if (nextPageButtonElement.As<HtmlButton>() != null)
            {
                nextPageButtonElement.As<HtmlButton>().MouseClick();
            }
            else
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }
        }

        /// <summary>
        /// Tries the control wrapper first and then an HtmlButton mouse click, in the same order as
        /// LoadFirstPage.
        /// </summary>
        public void LoadLastPage()
        {
            var lastPageButtonElement = Find.ByAttributes("class=~rpgPageLast");

            if (lastPageButtonElement.GetControl() != null)
            {
                lastPageButtonElement.GetControl().Click();
            }
            else if (lastPageButtonElement.As<HtmlButton>() != null)
            {
                lastPageButtonElement.As<HtmlButton>().MouseClick();
            }
            else if (lastPageButtonElement == null)
            {
                throw new InvalidOperationException("No 'last page' button to click on!");
            }
        }

        #endregion

        #region Advanced Pager Related Methods

        /// <summary>
        /// Clicks the advanced pager's go-to-page button; ChangePageSize does the same for the
        /// page-size button.
        /// </summary>
        public void GoToPage()
        {
            AdvancedPagerButtonClick(PivotGridAdvancedPagerActionType.GoToPage);
        }

        public void ChangePageSize()
        {
            AdvancedPagerButtonClick(PivotGridAdvancedPagerActionType.ChangePageSize);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Collects the anchors in the rpgNumPart div whose first child, read as a span, has
        /// exactly the text "...". LoadPreviousPages and LoadNextPages rely on their document order
        /// to tell backward from forward.
        /// </summary>
        private static ReadOnlyCollection<HtmlAnchor> GetNextPrevPagesLinks(HtmlTableRow tableRow)
        {
            return tableRow.Find
                .ByCustom<HtmlDiv>(div => div.CssClass.Contains("rpgNumPart"))
                .Find.AllByCustom<HtmlAnchor>(link => link.BaseElement.ChildNodes[0].As<HtmlSpan>().TextContent.Equals("..."));
        }

        /// <summary>
        /// Any action type other than GoToPage maps to the page-size suffix. The div matches when
        /// its class ends with rpgAdvPart and the button when its id ends with the suffix, both by
        /// ordinal comparison, so only the tail of the id has to be known.
        /// </summary>
        private static Element GetAdvancedPagerButton(HtmlTableRow tableRow, PivotGridAdvancedPagerActionType actionType)
        {
            string buttonId = actionType == PivotGridAdvancedPagerActionType.GoToPage ? "_GoToPageLinkButton" : "_ChangePageSizeLinkButton";

            return tableRow.
                Find.ByCustom<HtmlDiv>(div => div.CssClass.EndsWith("rpgAdvPart", StringComparison.Ordinal)).
                Find.ByCustom(button => button.IdAttributeValue.EndsWith(buttonId, StringComparison.Ordinal));
        }
        
        /// <summary>
        /// Checks for a missing element before any use and reports it with its own message. The
        /// element is clicked through its control wrapper when one exists, otherwise by a mouse
        /// click on it as an HtmlButton.
        /// </summary>
        private void AdvancedPagerButtonClick(PivotGridAdvancedPagerActionType actionType)
        {
            Element buttonElement = GetAdvancedPagerButton(this, actionType);

            if (buttonElement == null)
            {
                throw new InvalidOperationException("Grid advanced pager button cannot be located!");
            }

            if (buttonElement.GetControl() == null)
            {
                buttonElement.As<HtmlButton>().MouseClick();
            }
            else
            {
                buttonElement.GetControl().Click();
            }
        }

        private void InitializePivotGridPagerLocator()
        {
            pagerLocator = new HtmlFindExpression("class=~rpgPager", "tagname=tr");
        }

        #endregion
    }
}
