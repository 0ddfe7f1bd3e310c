/*
 * Drives a Telerik Blazor pager. It lists the page items, reports the selected page, clicks a page
 * by its text, moves between chunks of pages through the "..." items and clicks the first,
 * previous, next and last buttons. AssignElement stores the pager's navigation child nodes. The
 * four navigation methods search those nodes for a button whose first non-comment child carries an
 * arrow icon class. Clicks go through ClickControl, and comment nodes are skipped by
 * GetFirstValidChild. When a page or button cannot be found, the method throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;


namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Pager
{
    public partial class TelerikBlazorPager : TelerikBlazorContainerControlBase
    {
        /// <summary>
        /// Filled by AssignElement with the direct children whose class contains k-pager-nav. It
        /// stays null when validation fails, and the navigation methods then throw.
        /// </summary>
        private IEnumerable<Element> navigationElements;

        public TelerikBlazorPager() : base() { }

        public TelerikBlazorPager(Element element) : base(element) { }

        public IList<HtmlListItem> Pages
        {
            get
            {
                this.Refresh();
                // Every list item under the pager, found after a refresh, including any "..."
                // items at either end.
                return new List<HtmlListItem>(Find.AllControls<HtmlListItem>());
            }
        }
        public string SelectedPage
        {
            get
            {
                // Reads and trims the text of the first element with the selected class:
                // k-selected before R22022, k-state-selected from then on.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    return this.GetValue<string>("getElementsByClassName('k-selected')[0].innerText").Trim();
                }
                else
                {
                    return this.GetValue<string>("getElementsByClassName('k-state-selected')[0].innerText").Trim();
                }
            }
        }

        public override void AssignElement(Element elment)
        {
            base.AssignElement(elment);
            if (this.ValidateControl())
            {
                // Where is deferred, so the filter runs against the element's child nodes each
                // time the sequence is enumerated.
                this.navigationElements = elment.ChildNodes.Where(x => x.CssClassAttributeValue.Contains("k-pager-nav"));

            }
        }

        public void SelectPage(string pageTitle, bool simulateRealClick = false)
        {
            // "..." items are refused because they move the visible range rather than choose a
            // page.
            if (pageTitle == "...")
            {
                throw new InvalidOperationException("Page title cannot be ..., use ShowPreviousChunkOfPages or ShowNextChunkOfPages instead!");
            }

            this.Refresh();

            // Pages refreshes again. The first item whose whole inner text equals pageTitle wins,
            // so "1" does not match "10".
            foreach (HtmlListItem page in this.Pages)
            {
                if (page.InnerText == pageTitle)
                {
                    // The item's first non-comment child is clicked; an item with only comment
                    // nodes leads to the click error below.
                    Element pageLink = this.GetFirstValidChild(page.ChildNodes);

                    if (pageLink != null)
                    {
                        this.ClickControl(pageLink, simulateRealClick);

                        return;
                    }
                    throw new InvalidOperationException($"Cannot click on page \"{pageTitle}\"!");

                }
            }

            throw new InvalidOperationException($"Cannot find page \"{pageTitle}\"!");
        }

        public void ShowPreviousChunkOfPages(bool simulateRealClick = false)
        {
            this.Refresh();

            // The previous-chunk button must be the first list item. An empty pager, or a first
            // item whose link text is not "...", throws. With items "...", "11", "12", the first
            // item's link is clicked.
            Element btn = this.GetFirstValidChild(this.Pages?.FirstOrDefault()?.ChildNodes);

            if (btn is null || btn.InnerText != "...")
            {
                throw new InvalidOperationException("Cannot find previous pages button!");
            }

            this.ClickControl(btn, simulateRealClick);
        }

        public void ShowNextChunkOfPages(bool simulateRealClick = false)
        {
            this.Refresh();

            // Mirrors ShowPreviousChunkOfPages, using the last list item instead.
            Element btn = this.GetFirstValidChild(this.Pages?.LastOrDefault()?.ChildNodes);

            if (btn is null || btn.InnerText != "...")
            {
                throw new InvalidOperationException("Cannot find next pages button!");
            }

            this.ClickControl(btn, simulateRealClick);
        }

        public void ClickPreviousPageLink(bool simulateRealClick = false)
        {
            // The navigation methods differ only in the icon class they pass.
            this.ClickPagerNavigationButton(TelerikBlazorPagerConstants.CssPreviousPage, simulateRealClick);
        }

        public void ClickFirstPageLink(bool simulateRealClick = false)
        {
            this.ClickPagerNavigationButton(TelerikBlazorPagerConstants.CssFirstPage, simulateRealClick);
        }

        public void ClickNextPageLink(bool simulateRealClick = false)
        {
            this.ClickPagerNavigationButton(TelerikBlazorPagerConstants.CssNextPage, simulateRealClick);
        }

        public void ClickLastPageLink(bool simulateRealClick = false)
        {
            this.ClickPagerNavigationButton(TelerikBlazorPagerConstants.CssLastPage, simulateRealClick);
        }

        protected override void InitializeMatchExpression()
        {
            // From R32021 on, the pager must also carry k-widget.
            if (this.TelerikComponentsVersion < TelerikComponentsVersion.R32021)
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorPagerConstants.TelerikBlazorPagerFindExpression);
            }
            else
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorPagerConstants.R32021TelerikBlazorPagerFindExpression);
            }
        }

        private void ClickPagerNavigationButton(string buttonCssSelector, bool simulateRealClick)
        {
            if (this.navigationElements != null)
            {
                // A navigation element matches when its first non-comment child has a class
                // containing the icon class, for example k-i-arrow-60-right for the next button.
                Element btn = this.navigationElements?.FirstOrDefault(x => this.GetFirstValidChild(x?.Children)?.CssClassAttributeValue?.Contains(buttonCssSelector) == true);

                if (btn != null)
                {
                    this.ClickControl(btn, simulateRealClick);

                    return;
                }
                // A missing navigation set and a missing button raise the same error.
                throw new InvalidOperationException("Cannot find TelerikBlazor navigation button!");
            }
            throw new InvalidOperationException("Cannot find TelerikBlazor navigation button!");
        }

        private Element GetFirstValidChild(IEnumerable<Element> nodes)
        {
            if (nodes == null)
            {
                return null;
            }

            // Nodes whose tag name is "#comment#" are skipped, so comments inside an item are
            // never picked as the clickable child.
            return nodes.FirstOrDefault(n => n.TagName != "#comment#");
        }

        private void ClickControl(Element element, bool simulateRealClick)
        {
            // If As yields null, the null-conditional calls below click nothing and raise no
            // error.
            HtmlControl htmlControl = element.As<HtmlControl>();

            // The MouseClick path returns without waiting; only the Click path sleeps 500 ms
            // afterwards.
            if (simulateRealClick)
            {
                htmlControl?.MouseClick();

                return;
            }

            htmlControl?.Click();

            Thread.Sleep(500);
        }
    }
}
