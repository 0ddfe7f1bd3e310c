/*
 * Wraps the pager row of a grid: a tr whose class contains GridPager_. It exposes the pager's
 * display text and navigation by clicking next or previous buttons, ellipsis links or numbered
 * page links. Each navigation method searches inside the row and throws InvalidOperationException
 * when its target is missing. AssertString hands out a RadAssertString, which compares any
 * property of this control, such as PagerDisplayText, by name.
 */
using System;
using System.Collections.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class RadGridPagerHtmlControl : ArtOfTest.WebAii.Controls.HtmlControls.HtmlTableRow
    {
        #region Fields

        /// <summary>
        /// Built by both constructors, so Locator is never null.
        /// </summary>
        private FindParam pagerLocator;
       
        #endregion

        #region Ctor

        public RadGridPagerHtmlControl() { InitializeGridPagerLocator();}

        public RadGridPagerHtmlControl(Element element)
            : base(element)
        {
            InitializeGridPagerLocator();
        }

        #endregion

        #region Locator

        public override FindParam Locator
        {
            get { return pagerLocator; }
        }

        #endregion

        #region Properties

        public string PagerDisplayText
        {
            get
            {
                // Refreshing first makes the text reflect the DOM after a page change, instead of
                // the state when the element was assigned.
                this.Refresh();
                // Partial class match, so any class containing PagerRight_ is accepted.
                HtmlDiv underLimitTestDiv = this.Find.ByAttributes<HtmlDiv>("class=~PagerRight_");

                if (underLimitTestDiv != null)
                {
                    // Literal "&nbsp;" entities are stripped so the returned text contains only
                    // the visible words.
                    return underLimitTestDiv.InnerText.Replace("&nbsp;", string.Empty);
                }
                
                // Returns null when the pager has no such div, so callers must handle a missing
                // display text.
                return null;
            }
        }

        #endregion

        #region AssignElement

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                this.ValidateControl();
            }
            catch (Exception exception)
            {
                // The failure is reported through AssignFailed, and the bare throw then rethrows
                // the original exception with its stack trace.
                this.AssignFailed(exception);
                throw;
            }
        }

        #endregion

        #region AssertString

        public RadAssertString AssertString()
        {
            // A new assert object is returned on each call, targeting this pager.
            return new RadAssertString(this);
        }

        #endregion

        #region Methods

        public void LoadNextPage()
        {
            // This is an exact class match, unlike the partial matches used elsewhere in this
            // control.
            HtmlInputButton nextPageButton = Find.ByAttributes<HtmlInputButton>("class=rgPageNext");

            if (nextPageButton == null)
            {
                throw new InvalidOperationException("No 'next page' button to click on!");
            }

            nextPageButton.Click();
        }

        public void LoadPreviousPage()
        {
            HtmlInputButton prevPageButton = Find.ByAttributes<HtmlInputButton>("class=rgPagePrev");

            if (prevPageButton == null)
            {
                throw new InvalidOperationException("No 'previous page' button to click on!");
            }

            prevPageButton.Click();
        }

        public void LoadNextPages()
        {
            // When the pager shows ellipsis links on both sides, the last one moves forward and
            // the first one moves back. If there is only one, this method and LoadPreviousPages
            // click the same link.
            ReadOnlyCollection<HtmlAnchor> underLimitLinks = Find.AllByContent<HtmlAnchor>("...");
            if (underLimitLinks != null && underLimitLinks.Count > 0)
            {
                underLimitLinks.Last().Click();
            }
            else
            {
                throw new InvalidOperationException("No 'next pages' button to click on!");
            }
        }

        public void LoadPreviousPages()
        {
            // Uses the same ellipsis search as LoadNextPages, but picks the first link found.
            ReadOnlyCollection<HtmlAnchor> underLimitLinks = Find.AllByContent<HtmlAnchor>("...");
            if (underLimitLinks != null && underLimitLinks.Count > 0)
            {
                underLimitLinks.First().Click();
            }
            else
            {
                throw new InvalidOperationException("No 'previous pages' button to click on!");
            }
        }

        public void LoadPage(int pageNumber)
        {
            // The "l:" prefix makes this an exact text-content match, so page 1 matches only a
            // link whose text is exactly 1.
            HtmlAnchor pageNumberLink = Find.ByContent<HtmlAnchor>("l:" + pageNumber, FindContentType.TextContent);

            if (pageNumberLink == null)
            {
                // For page 7, the message reads "Cannot locate a page number '7'!".
                throw new InvalidOperationException("Cannot locate a page number '" + pageNumber + "'!");
            }
            pageNumberLink.Click();
        }
        #endregion

        #region Private methods

        private void InitializeGridPagerLocator()
        {
            // Partial class match on the row, so any class containing GridPager_ is accepted.
            pagerLocator = new FindParam("class=~GridPager_");
            pagerLocator.TagName = "tr";
        }
        #endregion
    }
}
