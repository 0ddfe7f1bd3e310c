/*
 * Records paging actions from clicks in a tree list pager row. These are the
 * first/previous/next/last arrows, numbered page links, ellipsis links that jump a block of pages,
 * and the advanced go-to-page and page-size controls. TranslateCommand classifies the clicked
 * element with GetActionType, which reads the classes of the element's enclosing div. It then
 * builds either a TreeListPagingActionDescriptor or, for the advanced part, a
 * TreeListAdvancedPagingActionDescriptor. Only clicks are translated, and an unrecognised element
 * falls out of the switch and records nothing.
 */
using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    public class TreeListPagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// The pager area a click landed in, as decided by GetActionType from div classes.
        /// </summary>
        internal enum PagerTranslatorActionType
        {
            NextPrev,
            NumberPart,
            Advanced,
            None
        }

        /// <summary>
        /// Built on the first Locators read and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Pager rows are tr elements matched on the rtlPager class, searched beneath
                    // TreeListTranslator.
                    HtmlFindExpression br = new HtmlFindExpression("class=~rtlPager", "tagname=tr");
                    findExpressions = new HtmlFindExpression[] { br };
                }

                return findExpressions;
            }
        }


        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TreeListTranslator)};
            }
        }


        public override Type ControlType
        {
            get
            {
                return typeof(TreeListPager);
            }
        }


        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] {typeof(TreeListPagingActionDescriptor)};
            }
        }


        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            ArtOfTest.WebAii.ObjectModel.Element element = (ArtOfTest.WebAii.ObjectModel.Element)command.Element;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                
                TreeListPagingActionType actionType = TreeListPagingActionType.None;
                switch (GetActionType(element))
                {
                    case PagerTranslatorActionType.NextPrev:


                        // The arrow button is identified by its exact class. Any class outside the
                        // four listed leaves None, and the branch breaks without recording.
                        actionType = TreeListPagingActionType.None;
                        switch (element.CssClassAttributeValue)
                        {
                            case "rtlPageFirst":
                                actionType = TreeListPagingActionType.FirstPage;
                                break;

                            case "rtlPagePrev":
                                actionType = TreeListPagingActionType.PreviousPage;
                                break;

                            case "rtlPageNext":
                                actionType = TreeListPagingActionType.NextPage;
                                break;

                            case "rtlPageLast":
                                actionType = TreeListPagingActionType.LastPage;
                                break;
                        }

                        if (actionType != TreeListPagingActionType.None)
                        {
                            recordedDescriptor = new TreeListPagingActionDescriptor(translatorLocatorElement, actionType);
                            return true;
                        }
                        break;

                    case PagerTranslatorActionType.NumberPart:
                        int pageIndex = 0;
                        // Numeric link text becomes the page index as shown, so a link reading 3
                        // records page 3. The literal ellipsis is resolved by its position in
                        // GetNextPreviousPagesType, and any other text records nothing.
                        if (int.TryParse(element.InnerText, out pageIndex))
                        {
                            recordedDescriptor = new TreeListPagingActionDescriptor(translatorLocatorElement, pageIndex);
                            return true;
                        }
                        else if ("...".Equals(element.InnerText))
                        {
                            actionType = GetNextPreviousPagesType(element);
                            recordedDescriptor = new TreeListPagingActionDescriptor(translatorLocatorElement, actionType);
                            return true;
                        }
                        break;

                    case PagerTranslatorActionType.Advanced:
                        string advElementId = element.IdAttributeValue;
                        string foundStart = string.Empty;
                        TreeListAdvancedPagerActionType advActionType = TreeListAdvancedPagerActionType.GoToPage;

                        // The button id selects both the action and the id fragment used to find
                        // its paired text box. For a go-to-page click, the box searched for has an
                        // id containing _GoToPageTextBox_text.
                        if (advElementId.Contains("_GoToPageLinkButton"))
                        {
                            advActionType = TreeListAdvancedPagerActionType.GoToPage;
                            foundStart = "_GoToPage";
                        }
                        else if (advElementId.Contains("_ChangePageSizeLinkButton"))
                        {
                            advActionType = TreeListAdvancedPagerActionType.ChangePageSize;
                            foundStart = "_ChangePageSize";
                        }

                        // Neither button name was found in the id, so there is no text box to read
                        // and nothing is recorded.
                        if (string.IsNullOrEmpty(foundStart))
                        {
                            return false;
                        }

                        // The entered value is read at translation time from the matching text box
                        // in the same pager row and parsed as an integer.
                        int enteredValue = int.Parse((translatorLocatorElement.As<HtmlTableRow>().Find.ByAttributes<HtmlInputText>("id=~" + foundStart + "TextBox_text") as ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputControl).Value);

                        recordedDescriptor = new TreeListAdvancedPagingActionDescriptor(translatorLocatorElement, advActionType, enteredValue);
                        return true;
                }
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(TreeListCurrentPageIndexVerificationDescriptor), typeof(TreeListPagerModeVerificationDescriptor) };
        }

        #region Helpers

        /// <summary>
        /// Looks at the enclosing div of the clicked control. If that div's class does not start
        /// with rtlWrap but its own parent div's class ends with rtlNumPart, the click is a link
        /// inside the numeric part. Otherwise rtlWrap is removed and the rest trimmed, so "rtlWrap
        /// rtlArrPart" becomes "rtlArrPart" and matches NextPrev by Contains. rtlAdvPart and
        /// rtlNumPart need an exact match after trimming, and anything else is None.
        /// </summary>
        private static PagerTranslatorActionType GetActionType(ArtOfTest.WebAii.ObjectModel.Element commandElement)
        {
            HtmlDiv element = commandElement.GetControl().Parent<HtmlDiv>();
            if (!element.CssClass.StartsWith("rtlWrap", StringComparison.Ordinal) && element.Parent<HtmlDiv>().CssClass.EndsWith("rtlNumPart", StringComparison.Ordinal))
            {
                return PagerTranslatorActionType.NumberPart;
            }

            string cssClass = element.CssClass.Replace("rtlWrap", string.Empty).Trim();

            if (cssClass.Contains("rtlArrPart"))
            {
                return PagerTranslatorActionType.NextPrev;
            }
            else if (cssClass.Equals("rtlAdvPart"))
            {
                return PagerTranslatorActionType.Advanced;
            }
            else if (cssClass.Equals("rtlNumPart"))
            {
                return PagerTranslatorActionType.NumberPart;
            }
            else
            {
                return PagerTranslatorActionType.None;
            }
        }

        /// <summary>
        /// Tells a leading ellipsis from a trailing one. The last anchor in the enclosing div is
        /// found first, and a clicked span is replaced by its parent so that the anchor itself is
        /// compared. Only a match with that last anchor yields NextPages; any earlier ellipsis
        /// yields PreviousPages.
        /// </summary>
        static TreeListPagingActionType GetNextPreviousPagesType(ArtOfTest.WebAii.ObjectModel.Element element)
        {

            HtmlAnchor lastAnchor = element.GetControl().Parent<HtmlDiv>().Find.AllControls<HtmlAnchor>().Last();

            if (element.ElementType == ElementType.Span)
            {
                element = element.Parent;
            }

            if (!(element.Equals(lastAnchor.BaseElement)))
            {
                return TreeListPagingActionType.PreviousPages;
            }
            else
            {
                return TreeListPagingActionType.NextPages;
            }

        }

        #endregion
    }
}
