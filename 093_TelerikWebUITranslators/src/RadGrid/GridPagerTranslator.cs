/*
 * Recognises clicks inside a grid's pager row and records them as paging actions. Locators finds
 * the pager as a tr element whose class matches the pager class, and ParentLocators places it
 * under the grid translator. TranslateCommand classifies the clicked element by checks in a fixed
 * order: next, previous, trailing ellipsis, leading ellipsis, then a numeric page link.
 * GetVerifications lists the pager text checks offered for this element.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    public class GridPagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Private

        /// <summary>
        /// RadGrid Pager locator
        /// </summary>
        private FindParam[] findParams = null;

        #endregion

        #region Properties
        
        /// <summary>
        /// Must be implemented by all translators.
        /// It returns the Find parameters that should be used.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                // The locator is built on first use and cached, so every later read returns the
                // same array.
                if (findParams == null)
                {
                    FindParam findParam = new FindParam(
                        new string[] { string.Format("class=~{0}",PagerCssClasses.GridPager_) });
                    findParam.TagName = "tr";
                    findParams = new FindParam[] { findParam };
                }
                return findParams;
            }
        }

        /// <summary>
        /// Must be implemented by all translators.
        /// It returns an array of locator types.
        /// These types should be descendants of IControlLocator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(GridTranslator) }; }
        }

        #endregion

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element commandElement = command.Element;

            // Only clicks whose element has a pager ancestor are considered; anything else returns
            // false with a null descriptor.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click
                && GridPagerTranslationHelper.HasPagerParent(commandElement))
            {
                if (GridPagerTranslationHelper.IsNextPreviousPageElement(commandElement, PagerCssClasses.rgPageNext))
                {
                    recordedDescriptor = new PagingAction(translatorLocatorElement, GridPagingActionType.NextPage);
                    return true;
                }
                if (GridPagerTranslationHelper.IsNextPreviousPageElement(commandElement, PagerCssClasses.rgPagePrev))
                {
                    recordedDescriptor = new PagingAction(translatorLocatorElement, GridPagingActionType.PreviousPage);
                    return true;
                }
                // An ellipsis link that is the last anchor among its siblings pages forward by a
                // block; because this test comes first, a lone ellipsis that is both the first and
                // last anchor counts as NextPages.
                if ("...".Equals(commandElement.InnerText) && commandElement.Equals(commandElement.Parent.Children.Where(element => element.ElementType == ElementType.Anchor).Last()))
                {
                    recordedDescriptor = new PagingAction(translatorLocatorElement, GridPagingActionType.NextPages);
                    return true;
                }
                if ("...".Equals(commandElement.InnerText) && commandElement.Equals(commandElement.Parent.Children.Where(element => element.ElementType == ElementType.Anchor).First()))
                {
                    recordedDescriptor = new PagingAction(translatorLocatorElement, GridPagingActionType.PreviousPages);
                    return true;
                }
                // Any other link whose text parses as an integer is recorded with that number, so
                // text "4" gives a PagingAction for 4; text such as "Next" fails the parse and the
                // method returns false.
                int pageIndex = 0;
                if (Int32.TryParse(commandElement.TextContent, out pageIndex))
                {
                    recordedDescriptor = new PagingAction(translatorLocatorElement, pageIndex);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PagerDisplayTextVerificationDescriptor),
                                typeof(PagerDisplayTextComparisonVerificationDescriptor) };
        }

        #endregion
    }
}
