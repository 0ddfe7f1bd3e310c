/*
 * Turns clicks recorded on a RadCalendar table into date-selection and month-navigation steps, and
 * lists the calendar's verifications and action types. TranslateCommand reads the calendar's
 * culture, range limits, focused date and two fixed table cells, then routes the click by element
 * type. Title-bar clicks go through IsTitleBarElement and IsNavigationButton, which pick a
 * navigation kind and a month step. Anchor clicks become header or view-selector selections, and
 * day cells become date selections. The method returns false when no rule matches.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class CalendarTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cached locator array, built on first access to Locators and reused afterwards.
        /// </summary>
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
                    // Matches table elements whose class contains "RadCalendar_".
                    HtmlFindExpression locator = new HtmlFindExpression(new string[] { "class=~RadCalendar_", "tagname=table" });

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
            get { return typeof(Telerik.WebAii.Controls.Html.RadCalendar); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The captured element is cast to Element; every branch below reads its id, class,
            // type or title from this cast.
            Element commandElement = (Element)command.Element;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The first cell with class "rcTitle" supplies the month text for navigation;
                // First() throws if the calendar has no such cell.
                var title = translatorLocatorElement
                                            .As<HtmlTable>()
                                            .Find
                                            .AllControls<HtmlTableCell>()
                                            .Where(cell => cell.CssClass.Equals("rcTitle"))
                                            .First();
                var calendar = translatorLocatorElement.As<Telerik.WebAii.Controls.Html.RadCalendar>();
                string dayName = string.Empty;
                // Falls back to the current UI culture when the calendar reports none; this
                // culture parses the title and the date titles below.
                string culture = calendar.Culture != null ? calendar.Culture : CultureInfo.CurrentUICulture.ToString();
                int multiMonthCount = calendar.MultiMonthCount;
                int fastNavigationStep = calendar.FastNavigationStep;
                DateTime rangeMinDate = calendar.RangeMinDate;
                DateTime rangeMaxDate = calendar.RangeMaxDate;
                DateTime focusedDate = calendar.FocusedDate;
                string id = commandElement.IdAttributeValue;
                string cssClass = commandElement.CssClassAttributeValue;
                var presentationType = calendar.PresentationType;
                // The classes of the td elements at tag indexes 7 and 48 are handed to
                // IsNavigationButton, which refuses Previous or Next moves when the relevant one
                // is "rcOutOfRange".
                string firstCellClass = calendar.Find.ByTagIndex<HtmlTableCell>("td", 7).CssClass;
                string lastCellClass = calendar.Find.ByTagIndex<HtmlTableCell>("td", 48).CssClass;

                // Title-bar clicks can be navigation or opening the fast navigation popup; any
                // other element type goes to the selection branches below.
                if (IsTitleBarElement(commandElement))
                {
                    int step = -1;
                    CalendarNavigationType navigationType = CalendarNavigationType.OpenFastNavigation;
                    // A click on the title cell itself opens fast navigation only when the
                    // calendar enables it; otherwise it falls through to the button check, which
                    // will not match "rcTitle".
                    if (commandElement.ElementType == ElementType.TableCell
                        && cssClass.Equals("rcTitle")
                        && calendar.EnableMonthYearFastNavigation)
                    {
                        recordedDescriptor = new CalendarNavigationDescriptor(translatorLocatorElement, CalendarNavigationType.OpenFastNavigation, string.Empty);

                        return true;
                    }

                    if (IsNavigationButton(id, cssClass, fastNavigationStep, out navigationType, out step, firstCellClass, lastCellClass, rangeMinDate, rangeMaxDate, focusedDate))
                    {
                        // In multi-month mode the title holds a range separated by '-', so only
                        // the part after the dash is parsed; a title without a dash throws here.
                        var currentMonthYear = multiMonthCount > 1 ? title.InnerText.Split('-')[1] : title.InnerText;
                        // The target month is the parsed title month moved by step, e.g. a title
                        // of March with step -1 gives February.
                        DateTime currentMonth = DateTime.Parse(currentMonthYear, CultureInfo.GetCultureInfo(culture)).AddMonths(step);
                        string param;
                        // The parameter is the invariant English month name plus the year,
                        // independent of the calendar's culture.
                        param = DateTimeFormatInfo.InvariantInfo.GetMonthName(currentMonth.Month) + " " + currentMonth.Year.ToString();
                        recordedDescriptor = new CalendarNavigationDescriptor(translatorLocatorElement, navigationType, param);

                        return true;
                    }
                }
                else if (commandElement.ElementType == ElementType.Anchor
                    && presentationType == Telerik.WebAii.Controls.Html.CalendarPresentationType.Interactive)
                {
                    // Ids containing "_cs_" mark column header links; their title attribute
                    // carries the day name.
                    if (id.Contains("_cs_"))
                    {
                        dayName = commandElement.GetAttributeValueOrEmpty("title");
                        recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.ColumnHeaderClick, dayName);

                        return true;
                    }

                    if (id.Contains("_rs_"))
                    {
                        var text = commandElement.InnerText;
                        // Row header text must be a plain integer week number; Int32.Parse throws
                        // on anything else.
                        int weekOfYear = Int32.Parse(text);

                        recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.RowHeaderClick, weekOfYear);

                        return true;
                    }

                    if (cssClass.Equals("rcViewSel") && calendar.EnableViewSelector)
                    {
                        recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.ViewSelectorClick);

                        return true;
                    }
                }
                else if (commandElement.ElementType == ElementType.Div
                    || commandElement.ElementType == ElementType.TableCell && commandElement.CssClassAttributeValue != "rcOutOfRange")
                {
                    if (presentationType == Telerik.WebAii.Controls.Html.CalendarPresentationType.Interactive)
                    {
                        DateTime date;
                        // The date is taken from the parent's title first and then from the
                        // element's own title, parsed in the calendar culture; if neither parses,
                        // nothing is recorded.
                        string dateString = commandElement.Parent.GetAttributeValueOrEmpty("title");
                        if (DateTime.TryParse(dateString, CultureInfo.GetCultureInfo(culture), DateTimeStyles.None, out date)
                            || DateTime.TryParse(commandElement.GetAttributeValueOrEmpty("title"), CultureInfo.GetCultureInfo(culture), DateTimeStyles.None, out date))
                        {
                            recordedDescriptor = new DateSelectionDescriptor(translatorLocatorElement, CalendarSelectionType.SelectDate, date, culture);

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
            // Verification step types offered for this calendar in the recorder.
            return new Type[] {
                                    typeof(SelectedDatesVerificationDescriptor),
                                    typeof(SelectedDateCountVerificationDescriptor),
                                    typeof(FocusedDateVerificationDescriptor),
                                    typeof(MultipleSelectionEnabledVerificationDescriptor),
                                    typeof(AutoPostBackVerificationDescriptor),
                                    typeof(FastNavigationVisibleVerificationDescriptor),
                                    typeof(SelectionSettingsVerificationDescriptor),
                                    typeof(RangeMinMaxDateVerificationDescriptor),
                                    typeof(FastNavigationEnabledVerificationDescriptor),
                                    typeof(IsMultiMonthVerificationDescriptor),
                                    typeof(MultiMonthCountVerificationDescriptor)
                                };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]{
                                typeof(DateSelectionDescriptor),
                                typeof(CalendarNavigationDescriptor)
                                };
            }
        }
        #endregion

        /// <summary>
        /// Decides whether a clicked div or cell belongs to the title bar: a div is judged by its
        /// parent cell, a cell by itself, and the test is whether the cell returned by
        /// Parent&lt;HtmlTableCell&gt;() has class "rcTitlebar". Other element types return false.
        /// </summary>
        private static bool IsTitleBarElement(Element element)
        {
            HtmlTableCell cell;
            switch (element.ElementType)
            {
                case ElementType.Div:
                    cell = element.Parent.As<HtmlTableCell>();
                    break;
                case ElementType.TableCell:
                    cell = element.As<HtmlTableCell>();
                    break;
                default:
                    return false;
            }

            HtmlTableCell parentCell = cell.Parent<HtmlTableCell>();
            return parentCell.CssClass.Equals("rcTitlebar");
        }

        /// <summary>
        /// Matches the button by id suffix plus class and refuses a move when the boundary cell is
        /// out of range; fast moves are clamped so they do not pass the min or max month within the
        /// same year. The initial out values are only placeholders, since a false return is ignored
        /// by the caller.
        /// </summary>
        private static bool IsNavigationButton(string id, string cssClass, int fastNavigationStep, out CalendarNavigationType navigationType, out int step, string firstCellClass, string lastCellClass, DateTime minDate, DateTime maxDate, DateTime currentDate)
        {
            navigationType = CalendarNavigationType.FastNext;
            step = 3;

            if (id.EndsWith("_NN", StringComparison.Ordinal)
                && cssClass.Equals("rcNext")
                && lastCellClass != "rcOutOfRange")
            {
                step = 1;
                navigationType = CalendarNavigationType.Next;
                return true;
            }

            if (id.EndsWith("_NP", StringComparison.Ordinal)
                && cssClass.Equals("rcPrev")
                && firstCellClass != "rcOutOfRange")
            {
                step = -1;
                navigationType = CalendarNavigationType.Previous;
                return true;
            }

            if (id.EndsWith("_FNN", StringComparison.Ordinal)
                && cssClass.Equals("rcFastNext")
                && lastCellClass != "rcOutOfRange")
            {
                step = fastNavigationStep;
                // Clamp example: fast step 3, focused month 10, max month 11 in the same year
                // gives 11 - 10 = 1 < 3, so step becomes 1.
                if (maxDate.Year == currentDate.Year && maxDate.Month - currentDate.Month < step)
                {
                    // When the max month is the focused month or earlier, no forward move is
                    // possible and the click is not recorded.
                    if (maxDate.Month - currentDate.Month <= 0)
                    {
                        return false;
                    }

                    step = maxDate.Month - currentDate.Month;
                }

                navigationType = CalendarNavigationType.FastNext;
                return true;
            }

            if (id.EndsWith("_FNP", StringComparison.Ordinal)
                && cssClass.Equals("rcFastPrev")
                && firstCellClass != "rcOutOfRange")
            {
                step = -fastNavigationStep;
                // Mirror of the forward clamp: step -3, focused month 10, min month 8 gives -2 >
                // -3, so step becomes -2; a min month of 10 or later returns false.
                if (minDate.Year == currentDate.Year && minDate.Month - currentDate.Month > step)
                {
                    if (minDate.Month - currentDate.Month >= 0)
                    {
                        return false;
                    }

                    step = minDate.Month - currentDate.Month;
                }

                navigationType = CalendarNavigationType.FastPrevious;
                return true;
            }

            return false;
        }
    }
}
