/*
 * Records clicks on a RadCalendar as test-step descriptors and supplies the verifications a
 * calendar offers. CalendarTranslator finds calendar tables on the page. TranslateCommand then
 * inspects the clicked element's type, id suffix, class and title attribute to choose a navigation
 * or date-selection descriptor, and it works out the target month from the calendar's title text.
 * The two verification descriptors share one pattern: the constructor turns a bool into IsOrIsNot
 * and registers RadCalendarHtmlControl as the target type, Verify compares that expectation with a
 * live property of the control, and ToCode names the same property as text.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Checks whether multiple date selection is enabled on a calendar, as an Is/IsNot test against
    /// the control's EnableMultiSelect value.
    /// </summary>
    [Serializable]
	[DataContract(Name = "MultipleSelectionEnabledVerificationDescriptor")]
	public class MultipleSelectionEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		
		#region Constructors
		public MultipleSelectionEnabledVerificationDescriptor(Element radCalendar, bool isEnabled)
			: base(radCalendar)
		{
		    // True becomes SimpleBooleanLogic.Is and false becomes IsNot, and that value decides
		    // both the Description text and the flag Verify expects.
		    IsOrIsNot = isEnabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Maps ControlName to the calendar control type for this descriptor; the parameterless
            // constructor below does not add this entry.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
		}

		/// <summary>
		/// Sets nothing itself, so IsOrIsNot and the target types keep whatever the base class
		/// gives them.
		/// </summary>
		public MultipleSelectionEnabledVerificationDescriptor(){}
		#endregion

        #region Properties
        
        /// <summary>
        /// Reads as 'multi selection is enabled.' or 'multi selection is not enabled.', depending
        /// on IsOrIsNot.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("multi selection {0} enabled.",
                    (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            } 
        }
        #endregion

        #region Methods
        /// <summary>
        /// Offers a single quick task, MultipleSelectionEnabledQuickTask, for this check.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new MultipleSelectionEnabledQuickTask()};
        }

        /// <summary>
        /// Reads EnableMultiSelect from the live calendar and throws when it differs from the
        /// expected flag; a match returns without any effect.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadCalendarHtmlControl radCalendarControl = ControlElement.As<RadCalendarHtmlControl>();
            bool actualValue = radCalendarControl.EnableMultiSelect;
            bool isOrIsNotBool = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            if (isOrIsNotBool != actualValue)
            {
                string message =
                    string.Format("RadCalendar: multi selection verification failed.");
                // Expected and actual are reported as bool strings: an Is check against a calendar
                // with multi selection off reports expected 'True' and actual 'False'.
                throw new VerificationException(targetBrowser, this, message, isOrIsNotBool.ToString(), actualValue.ToString());
            } 
        }

        /// <summary>
        /// Calls the base first and then passes the property name as text; 'EnableMultiSelect' must
        /// stay the member Verify reads, or the two checks would test different things.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadCalendar: multi selection verification failed.";
            ToCode(message, typeof(RadCalendarHtmlControl), "EnableMultiSelect", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
	}

    /// <summary>
    /// Serializable collection of dates; it adds no behavior to Collection&lt;DateTime&gt;.
    /// </summary>
    [Serializable]
    public class SelectedDateCollection : System.Collections.ObjectModel.Collection<DateTime>
    {
        public SelectedDateCollection(){}

        /// <summary>
        /// Collection&lt;T&gt; wraps the given list instead of copying it, so later changes to that
        /// list show through this collection; a null list throws ArgumentNullException.
        /// </summary>
        public SelectedDateCollection(IList<DateTime> list) : base(list)
        {}
    }

    /// <summary>
    /// Applies the same Is/IsNot pattern as the multi selection check, this time to the calendar's
    /// AutoPostBack property.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoPostBackVerificationDescriptor")]
    public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors
        public AutoPostBackVerificationDescriptor(Element radCalendar, bool value)
            : base(radCalendar)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }

        public AutoPostBackVerificationDescriptor() { }
        #endregion

        #region Properties

        protected override string Description
        {
            get
            {
                return string.Format("auto postback {0} enabled.",
                    (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }
        #endregion

        #region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AutoPostBackQuickTask() };
        }

        /// <summary>
        /// Throws a VerificationException, with the expected and actual flags as 'True'/'False'
        /// strings, when AutoPostBack differs from the expectation.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadCalendarHtmlControl radCalendarControl = ControlElement.As<RadCalendarHtmlControl>();
            bool actualValue = radCalendarControl.AutoPostBack;
            bool isOrIsNotBool = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            if (isOrIsNotBool != actualValue)
            {
                string message = "RadCalendar: auto postback verification failed";
                throw new VerificationException(targetBrowser, this, message, isOrIsNotBool.ToString(), actualValue.ToString());
            }
        }

        /// <summary>
        /// 'AutoPostBack' here must name the same property Verify reads.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadCalendar: auto postback verification failed";
            ToCode(message, typeof(RadCalendarHtmlControl), "AutoPostBack", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }

    /// <summary>
    /// Recognizes calendar tables on a page, turns recorded clicks on them into navigation or
    /// selection descriptors, and lists the verifications a calendar supports.
    /// </summary>
    public class CalendarTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cache for Locators; it is built on first access and reused after that.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // The only locator is a table element matched by the class expression
                    // 'class=~RadCalendar_'; String.Format with no arguments returns the text
                    // unchanged.
                    FindParam calendarFindParam = new FindParam(String.Format("class=~RadCalendar_"));
                    calendarFindParam.TagName = "table";
                    findParams = new FindParam[] {calendarFindParam};
                }
                return findParams;
            }
        }

        /// <summary>
        /// The order of the branches matters. Title-bar elements are tested before the day branch,
        /// because navigation buttons are also images or table cells and would otherwise be read as
        /// day clicks. A day click whose title attributes do not parse as a date also ends in false
        /// with a null descriptor.
        /// </summary>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element el = command.Element;
            // Only clicks are translated; anything else falls through and returns
            // false with a null descriptor.
            if(command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Takes the first cell whose class is exactly 'rcTitle'. First throws
                // InvalidOperationException if the table has no such cell, so every click needs
                // this cell, even a click outside the title bar.
                HtmlTableCell titleCell = translatorLocatorElement.As<HtmlTable>().Find.AllControls<HtmlTableCell>().Where(cell => cell.BaseElement.GetAttributeValueOrEmpty("class").Equals("rcTitle")).First();
                RadCalendarHtmlControl calendarControl = translatorLocatorElement.As<RadCalendarHtmlControl>();

                string monvis = string.Empty;
                // This culture name is used for all date parsing below; when the calendar reports
                // none, the name of the current UI culture is used instead.
                string cultureName = calendarControl.Culture != null ? calendarControl.Culture : CultureInfo.CurrentUICulture.ToString();
                int monthsCount = calendarControl.MultiMonthCount;
                int fastNavigationStep = calendarControl.FastNavigationStep;

                // With more than one month shown, only the text after the first '-' is kept. A
                // title such as 'March 2009 - May 2009' gives ' May 2009', so navigation is
                // counted from the last visible month.
                string title = monthsCount > 1 ? titleCell.InnerText.Split('-')[1] : titleCell.InnerText;
                string id = el.IdAttributeValue;
                string elementClass = el.GetAttributeValueOrEmpty("class");

                if (IsTitleBarElement(el))
                {
                    // These defaults apply when no id/class pair below matches: type
                    // OpenFastNavigation and one month back.
                    int monthToAdvance = -1;
                    var navType = CalendarNavigationType.OpenFastNavigation;
                    // A click on the title cell itself opens fast navigation and carries no month
                    // text.
                    if (el.ElementType == ElementType.TableCell && elementClass.Equals("rcTitle"))
                    {
                        recordedDescriptor = new CalendarNavigationDescriptor(translatorLocatorElement, CalendarNavigationType.OpenFastNavigation, string.Empty);
                        return true;
                    }
                    // Each button must match both its id suffix and its exact class. Next and
                    // Previous move one month, while the fast buttons move FastNavigationStep
                    // months: from May 2009 with a step of 3, FastNext gives August 2009 and
                    // FastPrevious gives February 2009.
                    if (id.EndsWith("_NN", StringComparison.Ordinal) && elementClass.Equals("rcNext"))
                    {
                        monthToAdvance = 1;
                        navType = CalendarNavigationType.Next;
                    }
                    else if (id.EndsWith("_NP", StringComparison.Ordinal) && elementClass.Equals("rcPrev"))
                    {
                        monthToAdvance = -1;
                        navType = CalendarNavigationType.Previous;
                    }
                    else if (id.EndsWith("_FNN", StringComparison.Ordinal) && elementClass.Equals("rcFastNext"))
                    {
                        monthToAdvance = fastNavigationStep;
                        navType = CalendarNavigationType.FastNext;
                    }
                    else if (id.EndsWith("_FNP", StringComparison.Ordinal) && elementClass.Equals("rcFastPrev"))
                    {
                        monthToAdvance = -fastNavigationStep;
                        navType = CalendarNavigationType.FastPrevious;
                    }
                    // DateTime.Parse throws FormatException if the title is not a date in the
                    // calendar's culture. AddMonths rolls over the year, so December 2009 plus 1
                    // gives January 2010.
                    DateTime resultDate = DateTime.Parse(title, CultureInfo.GetCultureInfo(cultureName))
                        .AddMonths(monthToAdvance);
                    monvis = DateTimeFormatInfo.InvariantInfo.GetMonthName(resultDate.Month) + " " + resultDate.Year.ToString(); //format is April 2009/May 2009
                    recordedDescriptor = new CalendarNavigationDescriptor(translatorLocatorElement, navType, monvis);
                    return true;
                }
                else if(el.ElementType == ElementType.TableHeader && id.Contains("_Top_cs_")) //column header click
                {
                    monvis = el.GetAttributeValueOrEmpty("title");
                    recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.ColumnHeaderClick, monvis);
                    return true;
                }
                else if (el.ElementType == ElementType.TableHeader && id.Contains("_Top_rs_")) //row header click
                {
                    // The header text is taken as the week number; int.Parse throws
                    // FormatException if it is not an integer.
                    int weekNumber = int.Parse(el.InnerText);
                    recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.RowHeaderClick, weekNumber);
                    return true;
                }
                else if (el.ElementType == ElementType.Image || el.ElementType == ElementType.TableCell) //normal day selection or disabled day selection click (on link or on table)
                {
                    var parentTitleAttr = el.Parent.GetAttributeValueOrEmpty("title");
                    DateTime selectedDate = new DateTime();
                    // The date may sit in the parent's title or in the element's own title. The
                    // parent is tried first, and the element's own title only if that fails; if
                    // neither parses, nothing is recorded.
                    if(DateTime.TryParse(parentTitleAttr, CultureInfo.GetCultureInfo(cultureName),DateTimeStyles.None, out selectedDate)
                       || DateTime.TryParse(el.GetAttributeValueOrEmpty("title"), CultureInfo.GetCultureInfo(cultureName),DateTimeStyles.None ,out selectedDate))
                    {
                        recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.SelectDate, selectedDate, cultureName);
                        return true;
                    }
                }
            }
            // Reached for non-click commands and for clicks that match no branch.
            return false;
        }

        /// <summary>
        /// The eight verification types offered for a calendar element.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                           typeof (SelectedDatesVerificationDescriptor),
                           typeof (SelectedDatesCountVerificationDescriptor),
                           typeof (FocusedDateVerificationDescriptor),
                           typeof (MultipleSelectionEnabledVerificationDescriptor),
                           typeof (AutoPostBackVerificationDescriptor),
                           typeof (FastNavigationVisibleVerificationDescriptor),
                           typeof (UseColumnHeadersAsSelectorsVerificationDescriptor),
                           typeof (UseRowHeadersAsSelectorsVerificationDescriptor),
                       };
        }

        /// <summary>
        /// Weak indentify of title bar element - next,prev, fast next or fast prev
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private static bool IsTitleBarElement(Element element)
        {
            HtmlTableCell cell;
            // An image is judged by its parent cell and a cell by itself; any other element type
            // is treated as outside the title bar.
            switch (element.ElementType)
            {
                case ElementType.Image:
                    cell = element.Parent.As<HtmlTableCell>();
                    break;
                case ElementType.TableCell:
                    cell = element.As<HtmlTableCell>();
                    break;
                default:
                    return false;
            }
            // The cell must sit inside a table cell whose class is exactly 'rcTitlebar'; any extra
            // class names on that cell make the test fail.
            var parent = cell.Parent<HtmlTableCell>();
            return parent.BaseElement.GetAttributeValueOrEmpty("class").Equals("rcTitlebar");
        }
    }
}
