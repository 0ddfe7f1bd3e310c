/*
 * Recognizes clicks inside a calendar's fast-navigation popup and turns them into recorded popup
 * actions. Locators builds the find rule for the popup div on first use and caches it. Each
 * captured command inside that div goes to TranslateCommand, which looks at the clicked element's
 * id and at its parent's id and sibling index to choose a PopupNavigationType. A true return comes
 * with a FastNavigationPopupActionDescriptor. A false return leaves the descriptor null and means
 * no action was produced.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using System.CodeDom;
using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.RadCalendar;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class NavigationPopupTranslator : RadControlLocator, IActionTranslator
    {
        /// <summary>
        /// Cached locator array. It stays null until Locators is first read, and the same array is
        /// returned after that.
        /// </summary>
        private FindParam[] findParams = null;

        public override FindParam[] Locators
        {
            get 
            {                 
                if (findParams == null)
                {
                    // Matches a div whose class attribute is RadCalendarFastNavPopup.
                    FindParam find = new FindParam(
                            new string[] { "class=RadCalendarFastNavPopup" }); // popup for the fast navigation

                    find.TagName = "div";
                    findParams = new FindParam[] { find };
                }

                return findParams;      
            }
        }

        public override string Name
        {
            get
            {
                return "CalendarFastNavigationTranslator";
            }
        }

        #region Translation Methods

        public bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.CapturedCommand command,
            out ArtOfTest.WebAii.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path. Null remains the result on each
            // false return.
            recordedDescriptor = null;

            FastNavigationPopupHtmlControl popupElement = translatorLocatorElement.As<FastNavigationPopupHtmlControl>();
            
            Element commandElement = command.Element;
            
            // The OK, Today and Cancel buttons are matched on the clicked element's own id. Year
            // paging and month or year cells are matched on the parent's id and the parent's
            // sibling tag index.
            string elementId = commandElement.IdAttributeValue;
            int elementIndex = commandElement.AbsoluteSiblingTagIndex;
                        
            string parentElementID = commandElement.Parent.IdAttributeValue;
            int parentElementIndex = commandElement.Parent.AbsoluteSiblingTagIndex;
            string selectedYears;

            // Only clicks are translated. Every other command type falls through to the final
            // return false.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                if (elementId == "rcMView_OK")
                {
                    recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickOk);
                    return true;
                }

                if (elementId == "rcMView_Today")
                {
                    recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickToday);
                    return true;
                }

                if (elementId == "rcMView_Cancel")
                {
                    recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickCancel);
                    return true;
                }

                // Paging back shifts the shown range by ten years. With FirstYear 2000 and
                // LastYear 2009, the recorded text is "1990 - 1999".
                if (parentElementID == "rcMView_PrevY")
                {
                    selectedYears = (popupElement.FirstYear - 10).ToString() + " - "
                        + (popupElement.LastYear - 10).ToString();
                    recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement,
                        PopupNavigationType.PreviousYears,
                        selectedYears);
                    return true;
                }

                // Paging forward shifts the range up by ten, so 2000 and 2009 give "2010 - 2019".
                if (parentElementID == "rcMView_NextY")
                {
                    selectedYears = (popupElement.FirstYear + 10).ToString() + " - "
                        + (popupElement.LastYear + 10).ToString();
                    recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement,
                        PopupNavigationType.NextYears, selectedYears);
                    return true;
                }

                // A click on the paging element itself, rather than on its child, produces no
                // action.
                if (elementId == "rcMView_NextY" || elementId == "rcMView_PrevY")
                {
                    return false;
                }

                // Under a parent whose id contains rcMView, a parent at sibling index 0 or 1 is
                // treated as a month cell, and the clicked element's inner text is recorded as the
                // month.
                if (parentElementID.Contains("rcMView"))
                {
                    if (parentElementIndex == 0 || parentElementIndex == 1)
                    {
                        recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement,
                            PopupNavigationType.SelectMonth, commandElement.InnerText);
                        return true;
                    }
                }
                // A parent at index 2 or 3 is treated as a year cell. Any other index falls
                // through to return false.
                if (parentElementID.Contains("rcMView"))
                {
                    if (parentElementIndex == 2
                        || parentElementIndex == 3)
                    {
                        recordedDescriptor = new FastNavigationPopupActionDescriptor(translatorLocatorElement,
                            PopupNavigationType.SelectYear, commandElement.InnerText);
                        return true;
                    }
                }              
            }

            return false;
        }

        #endregion // End of Translation
    }
}
