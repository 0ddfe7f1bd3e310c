/*
 * Drives a kendo-pager or kendo-datapager in tests. When numeric buttons exist, a page is chosen
 * by clicking a numbered list item; otherwise the page number is typed into the page input. First,
 * previous, next and last navigation each click a button found by its icon class. AssignElement
 * looks up the input and the previous and next button containers once, and the navigation and text
 * methods rely on those lookups. Pages and IsPagerNumeric query the live element on each read.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.TestingFramework.Controls.KendoUI.Angular.Input;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Pager
{
    #region Control Class

    public class KendoAngularPager : KendoAngularInput
    {
        /// <summary>
        /// Direct child holding the previous buttons, under either pager tag. It is null when none
        /// is found, which makes previous and first navigation throw.
        /// </summary>
        private Element pagerPreviousButtons;
        /// <summary>
        /// Same as above for the next and last buttons.
        /// </summary>
        private Element pagerNextButtons;

        public KendoAngularPager()
            : base()
        {
        }

        public KendoAngularPager(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets a collection of the HtmlListItem items within the pager.
        /// </summary>
        public IList<HtmlListItem> Pages 
        {
            get 
            {
                // A new search runs on each read, so a loop that reads Pages on every iteration
                // searches again each time.
                return new List<HtmlListItem>(Find.AllControls<HtmlListItem>());
            }
        }

        /// <summary>
        /// Gets a string with the InnerText property of the currently selected page.
        /// </summary>
        public string SelectedPage 
        {
            get
            {
                // Numeric pagers report the text of the element with the selected class. Other
                // pagers fall back to the value in the page input.
                if (IsPagerNumeric)
                {
                    return GetValue<string>("getElementsByClassName('k-state-selected')[0].innerText").Trim();
                }
                else
                {
                    return Text;
                }
            }
        }

        #region TextBox behavior

        /// <summary>
        /// Gets or sets the value of the input element within the pager.
        /// </summary>
        public override string Text
        {
            get
            {
                return GetText();
            }

            set
            {
                if (inputElement != null)
                {
                    // The text is set first, and then a change event is fired on the input
                    // element.
                    OwnerBrowser.Actions.SetText(inputElement.BaseElement, value);
                    OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnChange);
                }
                else
                {
                    throw new InvalidOperationException("Page number editing is no enabled.");
                }
            }
        }

        #endregion

        public override void AssignElement(Element elment)
        {
            base.AssignElement(elment);

            // Child lookups run only when the element passes validation. Otherwise the input and
            // button containers keep their previous values.
            if (ValidateControl())
            {
                inputElement = Find.ByExpression<HtmlInputText>("class=~k-textbox");
  
                // Only direct child nodes are checked, and the first one with either the pager or
                // the data pager next tag is taken.
                pagerNextButtons = elment.ChildNodes.Where(x =>                    x.TagName == KendoAngularPagerConstants.NextButtonTag
                                                               || x.TagName == KendoAngularPagerConstants.NextButtonDataPagerTag
                                                          ).FirstOrDefault();
                
                pagerPreviousButtons = elment.ChildNodes.Where(x =>                    x.TagName == KendoAngularPagerConstants.PreviousButtonTag
                                                                || x.TagName == KendoAngularPagerConstants.PreviousButtonDataPagerTag
                                                             ).FirstOrDefault();
            }
        }

        /// <summary>
        /// Selects a specific page by InnerText.
        /// </summary>
        /// <param name="pageTitle">A string with the title of the page.</param>
        public void SelectPage(string pageTitle, bool simulateRealClick = false)
        {
            // The ellipsis items share the text "..." so they cannot name a page. Chunk navigation
            // has its own methods.
            if (pageTitle == KendoAngularPagerConstants.NextPreviousPagesButton)
            {
                throw new InvalidOperationException("Page title cannot be ..., use ShowPreviousChunkOfPages or ShowNextChunkOfPages instead!");
            }

            if (IsPagerNumeric)
            {
                for (int i = 0; i < Pages.Count; i++)
                {
                    // Matching is exact on InnerText: pageTitle "3" selects the item whose text is
                    // "3" and clicks its first child node. With no match, the search falls through
                    // to the input.
                    if (Pages[i].InnerText == pageTitle)
                    {
                        HtmlControl page = Pages[i].ChildNodes[0].As<HtmlControl>();
                        ClickControl(page, simulateRealClick);
                        return;
                    }
                }
            }

            // Reached for non-numeric pagers and for numeric ones with no matching item. For
            // example, SelectPage("5") on a pager with an input sets its text to "5" and fires
            // change; without an input it throws.
            if (inputElement != null)
            {
                Text = pageTitle;
            }
            else
            {
                throw new InvalidOperationException(string.Format("Cannot find page \"{0}\"!", pageTitle));
            }
        }

        /// <summary>
        /// Shows the previous chunk of pages.
        /// </summary>
        public void ShowPreviousChunkOfPages(bool simulateRealClick = false)
        {
            // The first list item's first child is taken as the button. Its text is not checked,
            // so whatever item comes first is clicked.
            HtmlControl previousPagesButton = Pages?.FirstOrDefault()
                                              ?.ChildNodes[0]
                                              ?.As<HtmlControl>();

            if (previousPagesButton == null)
            {
                throw new InvalidOperationException("Cannot find previous pages button!");
            }

            ClickControl(previousPagesButton, simulateRealClick);
        }

        /// <summary>
        /// Shows the next chunk of pages.
        /// </summary>
        public void ShowNextChunkOfPages(bool simulateRealClick = false)
        {
            // Mirror of the previous case, using the last list item.
            HtmlControl nextPagesButton = Pages?.LastOrDefault()
                                          ?.ChildNodes[0]
                                          ?.As<HtmlControl>();

            if (nextPagesButton == null)
            {
                throw new InvalidOperationException("Cannot find next pages button!");
            }

            ClickControl(nextPagesButton, simulateRealClick);
        }

        /// <summary>
        /// Clicks the previous page link.
        /// </summary>
        public void ClickPreviousPageLink(bool simulateRealClick = false)
        {
            // false selects the previous container, which holds the first and previous links.
            ClickPagerNavigationButton(KendoAngularPagerConstants.CssPreviousPage, false, simulateRealClick);
        }

        /// <summary>
        /// Clicks the first page link.
        /// </summary>
        public void ClickFirstPageLink(bool simulateRealClick = false)
        {
            ClickPagerNavigationButton(KendoAngularPagerConstants.CssFirstPage, false, simulateRealClick);
        }

        /// <summary>
        /// Clicks the next page link.
        /// </summary>
        public void ClickNextPageLink(bool simulateRealClick = false)
        {
            // true selects the next container, which holds the next and last links.
            ClickPagerNavigationButton(KendoAngularPagerConstants.CssNextPage, true, simulateRealClick);
        }

        /// <summary>
        /// Clicks the last page link.
        /// </summary>
        public void ClickLastPageLink(bool simulateRealClick = false)
        {
            ClickPagerNavigationButton(KendoAngularPagerConstants.CssLastPage, true, simulateRealClick);
        }

        protected override void InitializeMatchExpression()
        {
            // Anchored regular expression that matches either pager tag name exactly.
            matchExpression = new HtmlFindExpression("tagname=#^(kendo-pager|kendo-datapager)$");
        }

        private bool IsPagerNumeric
        {
            get
            {
                // True when a direct child is a numeric buttons container of either tag.
                return BaseElement.ChildNodes.Where(c => c.TagName == KendoAngularPagerConstants.NumericTag
                                                         || c.TagName == KendoAngularPagerConstants.DataPagerNumericTag
                                                    ).Count() > 0;
            }
        }

        private void ClickPagerNavigationButton(string buttonCssSelector, bool isForwardNavigation, bool simulateRealClick)
        {
            Element pagerButtonsDiv = pagerPreviousButtons;

            if (isForwardNavigation)
                pagerButtonsDiv = pagerNextButtons;

            if (pagerButtonsDiv != null)
            {
                // Each child of the container is tested by the class of its own first child, the
                // icon. For example, ClickLastPageLink passes k-i-seek-e, so the child whose icon
                // class contains k-i-seek-e is clicked; a child with k-i-arrow-e does not match.
                HtmlControl button = pagerButtonsDiv.Children
                                                    .Where(x => x.Children.FirstOrDefault().CssClassAttributeValue.Contains(buttonCssSelector))
                                                    .FirstOrDefault()?.As<HtmlControl>();
                if (button != null)
                {
                    ClickControl(button, simulateRealClick);
                    return;
                }
            }

            // Thrown when the container was not found or no child carries the icon class.
            throw new InvalidOperationException("Cannot find KendoPager navigation button!");
        }

        private void ClickControl(HtmlControl control, bool simulateRealClick)
        {
            // simulateRealClick chooses MouseClick over Click. A null control is ignored either
            // way.
            if (simulateRealClick)
            {
                if (control != null)
                    control.MouseClick();
            }
            else
            {
                if (control != null)
                    control.Click();
            }
        }
    }
    #endregion
}
