/*
 * Maps recorded browser commands inside a Kendo calendar to calendar action descriptors. Locators
 * finds calendars by the data-role=calendar attribute. TranslateCommand first checks clicks on the
 * navigation arrows and the header link by CSS class. It then looks at the table around the
 * clicked element to tell a meta view from the day content view. GetVerifications lists the
 * calendar-specific verification descriptors.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    public class KendoUICalendarTranslator : KendoUILocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    var htmlExpression = new HtmlFindExpression("data-role=calendar");
                    findExpressions = new[] { htmlExpression };
                }
                    
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(KendoCalendar); }
        }

        public override Type[] ControlActionTypes
        {
            // No action types are listed here; TranslateCommand constructs the calendar actions
            // itself.
            get { return new Type[0]; }
        }

        /// <summary>
        /// Returns true with a descriptor when the command maps to a calendar action, and false
        /// with a null descriptor otherwise. Descriptors are built on translatorLocatorElement, the
        /// calendar itself, rather than on the clicked element.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            var routerLocationElement = command.Element;

            // The enclosing table is looked up for every command, before any click check runs.
            HtmlTable parentCalendar = routerLocationElement.As<HtmlControl>().Parent<HtmlTable>();

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {

                // These are substring matches on the whole class attribute, so "k-icon
                // k-i-arrow-w" matches only when those classes appear next to each other in that
                // order.
                if (routerLocationElement.CssClassAttributeValue.Contains("k-icon k-i-arrow-w") || routerLocationElement.CssClassAttributeValue.Contains("k-icon k-arrow-prev"))
                {
                    recordedDescriptor = new KendoCalendarNavigateToPast(translatorLocatorElement);
                    return true;
                }

                if (routerLocationElement.CssClassAttributeValue.Contains("k-icon k-i-arrow-e") || routerLocationElement.CssClassAttributeValue.Contains("k-icon k-arrow-next"))
                {
                    recordedDescriptor = new KendoCalendarNavigateToFuture(translatorLocatorElement);
                    return true;
                }

                if (routerLocationElement.CssClassAttributeValue.Contains("k-link k-nav-fast"))
                {
                    recordedDescriptor = new KendoCalendarNavigateUp(translatorLocatorElement);
                    return true;
                }
            }

            // Commands of any type reach this point, not only clicks; if no enclosing table was
            // found, nothing is recorded.
            if (parentCalendar == null)
            {
                return false;
            }

            // Must come before the plain "k-content" check below: a meta-view table's class also
            // contains "k-content", so it would otherwise be recorded as a day selection.
            if (parentCalendar.CssClass.Contains("k-content k-meta-view"))
            {
                var dataValue = routerLocationElement.GetAttribute("data-value").ToString();

                recordedDescriptor = new KendoCalendarNavigateDown(translatorLocatorElement, dataValue, routerLocationElement.InnerText);
                return true;
            }

            if (parentCalendar.CssClass.Contains("k-content"))
            {
                var calendar = translatorLocatorElement.As<KendoCalendar>();
                // The calendar's full date is read at record time and stored in the step for its
                // description.
                var calendarFullDate = calendar.CalendarFullDateValue;

                var dataValue = routerLocationElement.GetAttribute("data-value").ToString();

                recordedDescriptor = new KendoCalendarSelectDay(translatorLocatorElement, dataValue, calendarFullDate, routerLocationElement.InnerText);
                return true;
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            // Calendar-specific verifications for the footer, value, date value and full date
            // value.
            return new[] { typeof(KendoUICalendarFooterPresentVerificationDescriptor),
                             typeof(KendoUICalendarFooterTextVerificationDescriptor),
                             typeof(KendoUICalendarValueVerificationDescriptor),
                             typeof(KendoUICalendarDateValueVerificationDescriptor),
                             typeof(KendoUICalendarFullDateValueVerificationDescriptor)};
        }
    }
}
