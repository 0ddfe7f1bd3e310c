/*
 * Turns clicks inside the calendar's fast navigation popup into popup action steps.
 * TranslateCommand reads the clicked element's id, its parent's id, class and sibling index, and
 * the classes of two fixed popup cells, then matches the OK, Today and Cancel buttons, the
 * previous and next year-range links, and month or year cells. It returns false for anything else,
 * including disabled year-range links and disabled year cells.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;

    public class NavigationPopupTranslator: RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        #region overrides

        /// <summary>
        /// The translator web controls locators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class contains "RadCalendarFastNavPopup".
                    HtmlFindExpression locator = new HtmlFindExpression(new string[] { "class=~RadCalendarFastNavPopup", "tagname=div" });                    

                    this.findExpressions = new HtmlFindExpression[] { locator };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// The translated type
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Html.CalendarFastNavigationPopup); }
        }

        public override string Name
        {
            get
            {
                return "CalendarFastNavigationTranslator";
            }
        }
        
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            var popup = translatorLocatorElement.As<Telerik.WebAii.Controls.Html.CalendarFastNavigationPopup>();
            Element commandElement = (Element)command.Element;
            string id = commandElement.IdAttributeValue;
            // The classes of the td elements at tag indexes 2 and 19 decide whether the previous
            // and next year-range clicks are treated as disabled.
            string elementClass = popup.Find.ByTagIndex<HtmlTableCell>("td", 2).CssClass;
            string nextYearClass = popup.Find.ByTagIndex<HtmlTableCell>("td", 19).CssClass;
            // These parent lookups run before the click-type check, so they happen for every
            // captured command.
            string parentId = commandElement.Parent.IdAttributeValue;
            string parentCssClass = commandElement.Parent.CssClassAttributeValue;
            int siblingTagIndex = commandElement.Parent.AbsoluteSiblingTagIndex;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {                
                // OK, Today and Cancel are recognized by the clicked element's exact id.
                if (id == "rcMView_OK")
                {
                    recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickOk);

                    return true;
                }
                else if (id == "rcMView_Today")
                {
                    recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickToday);

                    return true;
                }
                else if (id == "rcMView_Cancel")
                {
                    recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.ClickCancel);

                    return true;
                }
                else if (parentId == "rcMView_PrevY")
                {
                    if (elementClass == "rcDisabled")
                        return false;
                    string previousYears;
                    // Shifts the shown range back by ten years, e.g. FirstYear 2010 and LastYear
                    // 2019 give the text "2000 - 2009".
                    var firstYear = popup.FirstYear - 10;
                    previousYears = firstYear.ToString() + " - " + (popup.LastYear - 10).ToString();
                    recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.PreviousYears, previousYears);

                    return true;
                }
                else if (parentId == "rcMView_NextY")
                {
                    if (nextYearClass == "rcDisabled")
                        return false;
                    string nextYears;
                    var firstYear = popup.FirstYear + 10;
                    nextYears = firstYear.ToString() + " - " + (popup.LastYear + 10).ToString();
                    recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.NextYears, nextYears);

                    return true;
                }
                else if (id == "rcMView_NextY" || id == "rcMView_PrevY") {
                    return false;
                }
                else if (parentId.Contains("rcMView"))
                {
                    // Inside an "rcMView" parent, sibling indexes 0 and 1 hold months and the
                    // clicked text becomes the month value.
                    if (siblingTagIndex == 0 || siblingTagIndex == 1)
                    {
                        recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.SelectMonth, commandElement.InnerText);

                        return true;
                    }
                }

                // Reached when the month check above does not match; indexes 2 and 3 hold years,
                // and a parent with class "rcDisabled" is skipped.
                if (parentId.Contains("rcMView"))
                {
                    if (siblingTagIndex == 2 || siblingTagIndex == 3)
                    {
                        if (parentCssClass != "rcDisabled")
                        {
                            recordedDescriptor = new CalendarFastNavigationPopupActionDescriptor(translatorLocatorElement, PopupNavigationType.SelectYear, commandElement.InnerText);

                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets all known Verifications that are supported by this translator
        /// </summary>
        /// <returns>List of supported Verifications</returns>
        public Type[] GetVerifications()
        {
            return new Type[] { 
                                    typeof(FastNavigationSelectedMonthYearVerificationDescriptor)
                            };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { 
                                    typeof(CalendarFastNavigationPopupActionDescriptor)
                                };
            }
        }

        #endregion
    }
}
