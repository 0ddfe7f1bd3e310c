namespace Telerik.Web.UI.Translators.RadCalendar
{
    using System;
    using System.CodeDom;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Represents a RadCalendar html control.
    /// </summary>
    public class RadCalendarHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// These parts are found only in AssignElement, and only when ValidateControl passes. Until
        /// then, the navigation methods and TitleText have nothing to work on.
        /// </summary>
        private HtmlAnchor nextLink;
        private HtmlAnchor fastNextLink;
        private HtmlAnchor prevLink;
        private HtmlAnchor fastPrevLink;
        private HtmlTableCell yearMonthCell;
        private HtmlTableCell calendarTitle;
        private string calendarId;
        private FindParam calendarLocator;        
                   
        /// <summary>
        /// Initializes a new instance of the RadCalendarHtmlControl class.
        /// </summary>
        public RadCalendarHtmlControl()
            : base()
        {
            this.InitializeCalendarLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadCalendarHtmlControl class.
        /// </summary>        
        /// <param name="element">The specified element.</param>
        public RadCalendarHtmlControl(Element element)
            :base(element)
        {
            this.InitializeCalendarLocator();
        }

        /// <summary>
        /// Gets the locator for the control.
        /// </summary>
        public override FindParam Locator
        {
            get { return this.calendarLocator; }
        }

        /// <summary>
        /// Gets the title text of the Calendar.
        /// </summary>
        public string TitleText
        {
            get { return this.calendarTitle.TextContent; }
        }
        
        /// <summary>
        /// Gets the client side locator for the control.
        /// </summary>
        public override string ClientSideLocator
        {
            // calendarId comes from the inner table's ID during AssignElement. Before that, the
            // script refers to an unset id.
            get { return string.Format("$find('{0}')", this.calendarId); }
        }
        
        /// <summary>
        /// Gets the visibility state for the detached Calendar popup element.
        /// </summary>
        public bool PopupVisible
        {
            get
            {
                return this.CallMethod<bool>("_getPopup().IsVisible()");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Calendar will postback when date selection is changed.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                return this.CallMethod<bool> ("get_autoPostBack()");
            }
            set
            {
                // The bool is sent as a script boolean literal, true or false.
                this.CallMethod<bool> (string.Format("set_autoPostBack({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Returns the focused day.
        /// </summary>
        public DateTime FocusedDate
        {
            get
            {
                // The client string is expected as comma-separated year, month, day, for example
                // "2010,3,15" gives 15 March 2010. Any other shape throws on parsing or when the
                // date is built.
                var focusedDateAsJson = this.CallMethod<string>("get_focusedDate().toString()");

                var date = focusedDateAsJson.Split(',');
                int year = int.Parse(date[0]);
                int month = int.Parse(date[1]);
                int day = int.Parse(date[2]);

                return new DateTime(year, month, day);
            }
        }
                
        /// <summary>
        /// Gets or sets a value indicating whether the Calendar will support mutltiple date selection.
        /// </summary>
        public bool EnableMultiSelect
        {
            get
            {
                return this.CallMethod<bool>("get_enableMultiSelect()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_enableMultiSelect({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Calendar's column headers will act as day selectors.
        /// </summary>
        public bool UseColumnHeadersAsSelectors
        {
            get
            {
                return this.CallMethod<bool>("get_useColumnHeadersAsSelectors()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_useColumnHeadersAsSelectors({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Calendar's row headers will act as week selectors.
        /// </summary>
        public bool UseRowHeadersAsSelectors
        {
            get
            {
                return this.CallMethod<bool>("get_useRowHeadersAsSelectors()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_useRowHeadersAsSelectors({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Returns the string identifier of the culture this Calendar was rendered.
        /// </summary>
        public string Culture
        {
            get
            {
                return this.CallMethod<string>("get_culture()", null);
            }
        }

        /// <summary>
        /// Gets the value of MultiViewRows multiplied by the MultiViewColumns.
        /// </summary>
        public int MultiMonthCount
        {
            get
            {
                int multiViewColumns = CallMethod<int>("get_multiViewColumns()");
                int multiViewRows = CallMethod<int>("get_multiViewRows()");

                return multiViewRows * multiViewColumns;
            }
        }
        
        /// <summary>
        /// Gets the value of the fast navigation step for the Calendar popup.
        /// </summary>
        public int FastNavigationStep
        {
            get
            {
                return this.CallMethod<int>("get_fastNavigationStep()");
            }
        }

        /// <summary>
        /// Returns the selected dates of the Calendar.
        /// </summary>
        public IList<DateTime> SelectedDates
        {
            get
            {
                // A null reply means no selection and gives an empty list. Otherwise the text is a
                // flat list of year,month,day triples.
                var selectedDates = this.CallMethod<string>("get_selectedDates().toString()");
                
                if(selectedDates == null)
                {
                    return new List<DateTime>(0);
                }

                var dates = selectedDates.Split(',');
                // Every three numbers make one date. For example "2010,3,15,2010,3,16" gives two
                // dates, and any leftover values past the last full triple are dropped.
                int totalLength = dates.Length / 3;
                DateTime[] dateTimes = new DateTime[totalLength];

                for(int i = 0; i < totalLength; i++)
                {
                    var year = int.Parse(dates[i * 3]);
                    var month = int.Parse(dates[i * 3 + 1]);
                    var day = int.Parse(dates[i * 3 + 2]);
                    dateTimes[i] = new DateTime(year, month, day);
                }

                return dateTimes.ToList();
            }
        }

        /// <summary>
        /// Selects the specified date within a RadCalendar using the <paramref name="currentCalendarCulture"/> culture.
        /// </summary>
        /// <param name="selectedDate">Date to select.</param>
        /// <param name="currentCalendarCulture">The Culture string representation.</param>
        public void SelectDate(DateTime selectedDate, string currentCalendarCulture)
        {
            // The cell is found by its title attribute. That title is the long date written in the
            // calendar's culture, for example "Monday, March 15, 2010" in en-US, so the culture
            // must match the rendered one.
            string dateNeeded = selectedDate.ToString("dddd, MMMM dd, yyyy", System.Globalization.CultureInfo.GetCultureInfo(currentCalendarCulture));
            
            var date = this.Find.ByAttributes<HtmlTableCell>("title=" + dateNeeded);

            if(date == null)
            {
                throw new InvalidOperationException("Date selection action failure: cannot locate cell with title '" + dateNeeded + "'.");
            }

            date.Click();
        }
        
        /// <summary>
        /// Selects the specified date withing a RadCalendar.
        /// </summary>
        /// <param name="dateTimeValue">String representation of the date.</param>
        /// <param name="currentCalendarCulture">The Culture string representation.</param>
        public void SelectDate(string dateTimeValue, string currentCalendarCulture)
        {
            // The text is parsed with the same culture used for the cell title, so day and month
            // order follow that culture.
            var dateNeeded = DateTime.Parse(dateTimeValue, System.Globalization.CultureInfo.GetCultureInfo(currentCalendarCulture));

            this.SelectDate(dateNeeded, currentCalendarCulture);
        }
        
        /// <summary>
        /// Selects the referneced DayOfWeek.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        public void ColumnHeaderClick(string dayOfWeek)
        {
            // dayOfWeek must equal the column header's title text exactly.
            var columnHeader = this.Find.ByAttributes<HtmlTableCell>("title=" + dayOfWeek);

            if(columnHeader == null)
            {
                throw new InvalidOperationException("Date selection action failure: cannot locate cell with title '" + dayOfWeek + "'.");
            }

            columnHeader.Click();
        }

        /// <summary>
        /// Selects the referenced week number.
        /// </summary>
        /// <param name="weekNumber"></param>
        public void RowHeaderClick(int weekNumber)
        {
            // Matches a cell whose id contains "_Top_rs_" followed by the number.
            var weekHeader = this.Find.ByAttributes<HtmlTableCell>("id=~_Top_rs_" + weekNumber.ToString());

            if(weekHeader == null)
            {
                throw new InvalidOperationException("Date selection action failure: cannot cell for week number '" + weekNumber + "'.");
            }
            
            weekHeader.Click();        
        }

        /// <summary>
        /// Assigns this RadCalendarHtmlControl instance to the specified element.
        /// </summary>
        /// <param name="e">The specified element.</param>
        public override void AssignElement(Element e)
        {
            //--
            // Mandatory. This will assign the element to THIS instance.
            // Do not remove.
            base.AssignElement(e);

            // On any lookup failure the base is told through AssignFailed, and the exception is
            // rethrown to the caller.
            try
            {
                // Check control type
                if (this.ValidateControl())
                {
                    this.nextLink = this.Find.ByAttributes<HtmlAnchor>("id=~_NN", "class=rcNext");
                    this.prevLink = this.Find.ByAttributes<HtmlAnchor>("id=~_NP", "class=rcPrev");
                    
                    this.fastNextLink = this.Find.ByAttributes<HtmlAnchor>("id=~_FNN", "class=rcFastNext");
                    this.fastPrevLink = this.Find.ByAttributes<HtmlAnchor>("id=~_FNP", "class=rcFastPrev");
                    
                    this.yearMonthCell = this.Find.ByAttributes<HtmlTableCell>("class=rcTitle");

                    // The id is taken from the inner table marked RadCalendar_, not from the
                    // wrapper. ClientSideLocator depends on it.
                    this.calendarId = this.Find.ByAttributes<HtmlTable>("class=~RadCalendar_").ID;

                    this.calendarTitle = this.Find.ByAttributes<HtmlTableCell>("class=rcTitle");
                }            
            }
            catch (Exception ex)
            {
                base.AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Navigates the calendar next.
        /// </summary>
        public void Next()
        {
            this.nextLink.Click();                 
        }

        /// <summary>
        /// Navigates the calendar forward by the <see cref="FastNavigationStep">fast navigation step</see>.
        /// </summary>
        public void FastNext()
        {
            this.fastNextLink.Click();         
        }

        /// <summary>
        /// Navigates the calendar back.
        /// </summary>
        public void Previous()
        {
            this.prevLink.Click();            
        }

        /// <summary>
        /// Navigates the calendar back by the <see cref="FastNavigationStep">fast navigation step</see>.
        /// </summary>
        public void FastPrevious()
        {
            this.fastPrevLink.Click();         
        }

        /// <summary>
        /// Opens the detached popup with the fast navigation abilities
        /// </summary>
        public void OpenFastNavigation()
        {
            this.yearMonthCell.Click();
        }

        /// <summary>
        /// Initializes the locator.
        /// </summary>
        private void InitializeCalendarLocator()
        {
            // Matches table elements whose class contains "RadCalendar_". Both constructors use it
            // for the same lookup.
            this.calendarLocator = new FindParam("class=~RadCalendar_");
            this.calendarLocator.TagName = "table";
        }
    }
}
