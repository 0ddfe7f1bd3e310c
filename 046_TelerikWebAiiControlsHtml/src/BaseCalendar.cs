using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Windows.Forms;
using System.Globalization;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Telerik WebAii Control: BaseCalendar.
	/// <para>
	/// Base object repository for telerik ASP.NET Calendar. You can automate the calendar's information retrieval and interactions.<br/>
	/// Parent class: <see cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl"/>.
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>
	/// When automating a Telerik RadCalendar control on 2008/2008R2 installations, follow these steps:<br />
	/// 1. First create an instance of the control with the
	/// <see href="Automating_Controls"/> methods provided by <see cref="ArtOfTest.WebAii.Controls.HtmlControls.Find"/> class.<br />
	/// 2. Then, the control provides a couple of methods that you can use to interact with the calendar -
	/// <see cref="SelectDate(string)"/>, <see cref="Next"/>, <see cref="Previous"/>, <see cref="FastNext"/>, <see cref="FastPrevious"/>, <see cref="NavigateToDate(DateTime)"/><br />
	/// 3. Finally, the <see cref="ControlAssert"/> method provides the necessary methods for asserting
	/// the control's properties.<br />
	/// <br />
	/// On a 2008SP1/2008R2SP1 - 2011.1124 installations, before step 1, the following steps should be executed: <br />
	/// Before automating the control, the appropriate dll of the following combination should be registered: <br/>
	/// 1) The dll file, containing the render mode of the control used: <br />
	/// - For Classic render mode the <see href="TelerikAssemblies">Telerik.Web.UI.dll</see> file is used <br />
	/// - For Native render mode the <see href="TelerikAssemblies">Telerik.Web.UI.Calendar.dll</see> file is used <br />
	/// - For Lightweight render mode the <see href="TelerikAssemblies">Telerik.Web.UI.WebResource.axd</see> file is used. <br />
	/// Note that the RenderMode property must be set explicitly to Lightweight. <br />
	/// 2) The dll containing the calendar's KeyboardNavigation class: Telerik.Web.UI.Calendar.Keyboard.dll <br />
	/// <br />
	/// As with all WebAii commands, the methods will take care of synchronization between the
	/// test system (ArtOfTest.WebAii.Core.dll) and the browser automatically for you.
	/// </para>
	/// </remarks>
	public class BaseCalendar : HtmlContainerControl
	{
		/// <summary>
		/// Control locator expression.
		/// </summary>
		private HtmlFindExpression calendarLocator;
		
		/// <summary>
		/// Common cell object elements representing the next navigation link ( often the '>' sign ).
		/// </summary>
		private HtmlAnchor nextLink;
		
		/// <summary>
		/// Common cell object elements representing the fast next navigation link ( often the '>>' sign ).
		/// </summary>
		private HtmlAnchor fastNextLink;
		
		/// <summary>
		/// Common cell object elements representing the next navigation link ( often the '<' sign ).
		/// </summary>
		private HtmlAnchor prevLink;
		
		/// <summary>
		/// Common cell object elements representing the fast prev navigation link ( often the '<<' sign ).
		/// </summary>
		private HtmlAnchor fastPrevLink;
		
		/// <summary>
		/// The calendar id holder used in combination with the RadCalendar.ClientSideLocator property.
		/// </summary>
		private string calendarId;

		/// <summary>
		/// The telerik rcViewSel cell, which holds the multiview selector (shown only for multi view calendars).
		/// </summary>
		private HtmlTableCell viewSelector;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public BaseCalendar()
		{			
			// Call static method to return the locator expression for
			// this control.
			InitializeCalendarLocator();
		}

		/// <summary>
		/// The base constructor of the control.
		/// </summary>
		/// <param name="element"></param>
		public BaseCalendar(Element element)
			: base(element)
		{
			// Call static method to return the locator expression for
			// this control.
			InitializeCalendarLocator();
		}

		/// <summary>
		/// Specifies the locator expression to use when finding controls of
		/// this type.
		/// </summary>
		public override IFindExpression LocatorExpression
		{
			// Returns the expression built once in the constructor, matching any element whose
			// class contains "RadCalendar_", whatever its tag.
			get
			{
				return calendarLocator;
			}
		}

		/// <summary>
		/// Calendar - specific client side expression.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				// calendarId is empty until AssignElement has run on a valid control, so client
				// calls made before then address $find('').
				return string.Format("$find('{0}')", this.calendarId);
			}
		}

		#region Properties

		/// <summary>
		/// Returns 'true' if the calendar popup is visible (meaning the 'pick date' section is uncovered).
		/// </summary>
		public bool PopupVisible
		{
			get
			{
				// The script result is converted straight to bool; a missing popup makes the
				// script fail rather than return false.
				return CallMethod<bool>("_getPopup().IsVisible()");
			}
		}

		/// <summary>
		/// Gets/Sets a value which determines whether the server callback function works. If this property is 'true' server callback function will submit the page and redirect to other page if exists.
		/// </summary>
		public bool AutoPostBack
		{
			get
			{
				return CallMethod<bool>("get_autoPostBack()");
			}

			set
			{
				// Boolean.ToString gives "True"/"False", so it is lower-cased to form the script
				// literals true/false.
				string methodToExecute = string.Format(
									CultureInfo.CurrentCulture,
									"set_autoPostBack({0})",
									value.ToString().ToLower(CultureInfo.CurrentCulture));

				// invoke the .net client method
				CallMethod<string>(methodToExecute);
			}
		}

		/// <summary>
		/// Returns a DateTime value which is the currently focused date when the calendar is not multiselectable.
		/// </summary>
		public DateTime FocusedDate
		{
			get
			{
				// The client returns the date as "year,month,day", which ConvertDateString splits;
				// month is taken as given, not shifted by one.
				return ConvertDateString(CallMethod<string>("get_focusedDate().toString()"));	
			}			
		}

		/// <summary>
		/// Gets a DateTime value which is a date representing the minimum date available for selection.
		/// </summary>
		public DateTime RangeMinDate
		{
			get
			{
				return ConvertDateString(CallMethod<string>("get_rangeMinDate().toString()"));
			}
		}

		/// <summary>
		/// Gets a DateTime value which is the date representing the maximum date available for selection.
		/// </summary>
		public DateTime RangeMaxDate
		{
			get
			{
				return ConvertDateString(CallMethod<string>("get_rangeMaxDate().toString()"));
			}
		}

		/// <summary>
		/// Gets/Sets a value indicating whether the end user can select more than one date.
		/// <para>Residing in the Telerik.Web.UI assembly.</para>
		/// </summary>
		public bool EnableMultiSelect
		{
			get
			{
				return CallMethod<bool>("get_enableMultiSelect()");
			}

			set
			{
				string methodToExecute = string.Format(
				CultureInfo.CurrentCulture,
				"set_enableMultiSelect({0})",
				value.ToString().ToLower(CultureInfo.CurrentCulture));

				// invoke the .net client method
				CallMethod<string>(methodToExecute);
			}
		}

		/// <summary>
		/// Gets/Sets a value indicating whether the user may select a column or a row in the view using the column headers (or the row titles).
		/// (Actually selects the whole row or column and moves the focus there.)
		/// </summary>
		public bool UseColumnHeadersAsSelectors
		{
			get
			{
				return CallMethod<bool>("get_useColumnHeadersAsSelectors()");
			}
			set
			{
				string methodToExecute = string.Format(
				CultureInfo.CurrentCulture,
				"set_useColumnHeadersAsSelectors({0})",
				value.ToString().ToLower(CultureInfo.CurrentCulture));

				// invoke the .net client method
				CallMethod<string>(methodToExecute);
			}
		}

		/// <summary>
		/// Gets/Sets a value indicating whether the user may select a column or a row in the view using the column headers (or the row titles).
		/// (Actually selects the whole row or column and moves the focus there.)
		/// </summary>
		public bool UseRowHeadersAsSelectors
		{
			get
			{
				return CallMethod<bool>("get_useRowHeadersAsSelectors()");
			}
			set
			{
				string methodToExecute = string.Format(
				CultureInfo.CurrentCulture,
				"set_useRowHeadersAsSelectors({0})",
				value.ToString().ToLower(CultureInfo.CurrentCulture));

				// invoke the .net client method
				CallMethod<string>(methodToExecute);
			}
		}

		/// <summary>
		/// Gets/sets a value indicating whether the zooming in to the month and year selection table (when the title is clicked) will be allowed.
		/// <para>Residing in the Telerik.Web.UI assembly.</para>
		/// </summary>
		public bool EnableMonthYearFastNavigation
		{
			get
			{
				return CallMethod<bool>("get_calendarEnableMonthYearFastNavigation()");
			}

			set
			{
				CallMethod<string>(string.Format("set_calendarEnableMonthYearFastNavigation({0})", value.ToString().ToLower(CultureInfo.CurrentCulture)));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the view selector control will be accessible.
		/// </summary>
		public bool EnableViewSelector
		{
			get
			{
				return CallMethod<bool>("get_enableViewSelector()");
			}
		}

		/// <summary>
		/// Gets a string value representing the culture used in the calendar.
		/// </summary>
		public string Culture
		{
			get { return CallMethod<string>("get_culture()", null); }
		}

		/// <summary>
		/// Gets an int value indicating layout information (number columns per row) for the calendar when in multiview mode.
		/// </summary>
		public int MultiViewColumns
		{
			get
			{
				return CallMethod<int>("get_multiViewColumns()");
			}
		}

		/// <summary>
		/// Gets an int value indicating layout information (number rows per row) for the calendar when in multiview mode.
		/// </summary>
		public int MultiViewRows
		{
			get
			{
				return CallMethod<int>("get_multiViewRows()");
			}
		}

		/// <summary>
		/// Gets an int value indicating number of months for a calendar in multiview mode.
		/// </summary>
		public int MultiMonthCount
		{
			get
			{
				// For example 2 columns by 3 rows gives 6 months; a single view reports 1 by 1,
				// which is 1.
				return this.MultiViewColumns * this.MultiViewRows;
			}
		}

		/// <summary>
		/// Gets a bool value indicating whether the calendar is in multiview mode.
		/// </summary>
		public bool IsMultiMonth
		{
			get
			{
				// Only more than one month counts as multiview, so a 1 by 1 layout is single view.
				return this.MultiMonthCount > 1;
			}
		}

		/// <summary>
		/// Gets/Sets and int value indicating the next/previous navigation step.
		/// </summary>
		public int FastNavigationStep
		{
			get
			{
				return CallMethod<int>("get_fastNavigationStep()");
			}
			set
			{
				// The value is sent quoted, as a string, unlike the other setters, which send bare
				// literals.
				CallMethod<string>(String.Format("set_fastNavigationStep('{0}')", value));
			}
		}

		/// <summary>
		/// Gets an int value indicating layout information (number columns per month) for the calendar when in singleview mode.
		/// </summary>
		public int SingleViewColumnsCount
		{
			get
			{
				return CallMethod<int>("get_singleViewColumns()");
			}
		}

		/// <summary>
		/// Gets an int value indicating layout information (number rows per month) for the calendar when in singleview mode.
		/// </summary>
		public int SingleViewRowsCount
		{
			get
			{
				return CallMethod<int>("get_singleViewRows()");
			}
		}

		/// <summary>
		/// Gets/Sets a value indicating whether the calendar is in preview mode, or in interactive mode
		/// <para>Interactive - Normal calendar with all functionality available - selection, navigation, highlighting</para>
		/// <para>Preview - The calendar functions in a preview-only mode, where no navigation or further interaction is needed (no command fired)</para>
		/// </summary>
		public CalendarPresentationType PresentationType
		{
			get
			{
				// The client reports the type as a number; only "2" maps to Preview and every
				// other value, including a failed read, maps to Interactive.
				if (CallMethod<string>("get_presentationType()") == "2")
					return CalendarPresentationType.Preview;
				else
					return CalendarPresentationType.Interactive;
			}
			set
			{
				// The setter passes the client enum name, while the getter compares against the
				// numeric value.
				string presentationType = value == CalendarPresentationType.Interactive ? "Telerik.Web.UI.Calendar.PresentationType.Interactive" : "Telerik.Web.UI.Calendar.PresentationType.Preview";
				string methodToExecute = string.Format(
											CultureInfo.CurrentCulture,
											"set_presentationType({0})",
											presentationType);

				// invoke the .net client method
				CallMethod<string>(methodToExecute);
			}
		}

		/// <summary>
		/// Gets a value indicating the render mode of the calendar.
		/// </summary>
		/// <exception cref="ArtOfTest.WebAii.Exceptions.ExecuteCommandException"/>
		public RenderMode RenderMode
		{
			get
			{
				try
				{
					// Maps the client's numeric render mode; an unknown number falls through to
					// Classic.
					int renderModeValue = CallMethod<int>("get_renderMode()");
					RenderMode returnRenderMode = RenderMode.Classic;

					switch (renderModeValue)
					{
						case 1:
							return RenderMode.Classic;

						case 2:
							return RenderMode.Lightweight;

						case 3:
							return RenderMode.Native;

						case 4:
							return RenderMode.Mobile;

						default:
							// The default, like a missing client function, yields Classic.
							return returnRenderMode;
					}
				}

				catch (Exception e)
				{
					// An outdated version is automated and the .NET client function "get_renderMode()" is missing.
					if (e.GetType().Equals(typeof(ExecuteCommandException)))
						return RenderMode.Classic;
					else
						throw e;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating the selected range mode within the Calendar.
		/// </summary>
		public RangeSelectionModes RangeSelectionMode
		{
			get
			{
				// Reads a private client field rather than a getter; "1" and "2" are the only
				// values recognised, and anything else is None.
				string result = CallMethod<string>("_rangeSelectionMode");

				if (result == "1")
					return RangeSelectionModes.OnKeyHold;
				else if (result == "2")
					return RangeSelectionModes.ConsecutiveClicks;
				else
					return RangeSelectionModes.None;
			}
		}

		/// <summary>
		/// Gets the selected dates.
		/// </summary>
		public SelectedDateCollection SelectedDates
		{
			get
			{
				// The client gives a flat comma list of triples, for example "2013,6,4,2013,6,5",
				// which is two dates.
				string result = CallMethod<string>("get_selectedDates().toString()");

				// There are no currently selected dates (empty)
				if (string.IsNullOrEmpty(result))
					return new SelectedDateCollection();

				string[] dates = result.Split(new char[] { ',' });
				// Integer division ignores a trailing partial triple, so a malformed list loses
				// its last date instead of throwing.
				int datesCount = dates.Length / 3;
				DateTime[] selectedDates = new DateTime[datesCount];

				for (int i = 0; i < datesCount; i++)
				{
					int year = int.Parse(dates[i * 3]);
					int month = int.Parse(dates[(i * 3) + 1]);
					int day = int.Parse(dates[(i * 3) + 2]);

					// Month is used directly as 1 to 12; a zero or out-of-range part makes the
					// DateTime constructor throw.
					selectedDates[i] = new DateTime(year, month, day);
				}
				return new SelectedDateCollection(selectedDates.ToList());
			}
		}
		#endregion

		#region AssignElement
		/// <summary>
		/// Assigns a WebAii generic Element object to this strongly typed
		/// control object.
		/// </summary>
		/// <param name="e">
		/// Corresponding WebAii Element object.
		/// </param>
		public override void AssignElement(Element e)
		{
			// First allow base to assign base control properties.
			base.AssignElement(e);			

			try
			{
				// Links and the view selector are looked up only when the element is a valid
				// calendar; otherwise they stay null and Next, Previous and ViewSelectorClick fail
				// on use.
				if (ValidateControl())
				{
					// Each link is matched by a partial id together with a partial class, so both
					// must appear in the markup.
					this.nextLink = this.Find.ByAttributes<HtmlAnchor>("id=~_NN", "class=~rcNext");
					this.prevLink = this.Find.ByAttributes<HtmlAnchor>("id=~_NP", "class=~rcPrev");
					this.fastNextLink = this.Find.ByAttributes<HtmlAnchor>("id=~_FNN", "class=~rcFastNext");
					this.fastPrevLink = this.Find.ByAttributes<HtmlAnchor>("id=~_FNP", "class=~rcFastPrev");

					this.calendarId = this.ID;

					// Single-view calendars have no rcViewSel cell, so this may be null.
					this.viewSelector = this.Find.ByAttributes<HtmlTableCell>("class=rcViewSel");
				}
			}

			catch (Exception ex)
			{
				// Lets the framework record the failure, then rethrows so the caller still sees
				// the original exception.
				AssignFailed(ex);
				throw;
			}
		}

		#endregion

		#region Assert

		/// <summary>
		/// Asserts the following Telerik RadCalendar conditions:
		/// </summary>
		/// <returns></returns>
		public RadControlAssert ControlAssert()
		{
			return new RadControlAssert(this);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Select a date from a specific culture within a calendar
		/// </summary>
		/// <param name="selectedDate">The date to select</param>
		/// <param name="currentCalendarCulture">The culture, to get the title of the searched cell</param>
		/// <param name="isRangeSelection">Indicates whether we are selecting a range of dates or a single date</param>
		public void SelectDate(DateTime selectedDate, string currentCalendarCulture, bool isRangeSelection)
		{
			CultureInfo culture = CultureInfo.GetCultureInfo(currentCalendarCulture);
			// Cells are located by their tooltip, which the calendar renders in this long-date
			// pattern; for example 4 June 2013 in en-US is "Tuesday, June 04, 2013".
			string dateFormat = "dddd, MMMM dd, yyyy";
			string title = selectedDate.ToString(dateFormat, culture);

			// Only dates in the months currently shown can be found, so navigate first when the
			// target month is not displayed.
			HtmlTableCell dateToClick = this.Find.ByAttributes<HtmlTableCell>("title=" + title);

			if (dateToClick == null)
				throw new InvalidOperationException("Date selection action failure: cannot locate cell with title '" + title + "'.");

			if (!isRangeSelection)
			{
				dateToClick.Click();
			}
			else
			{
				// Holding Shift while clicking extends the selection from the previous click into
				// a range.
				OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Shift);

				// Outside Firefox a real desktop mouse click is used so the held Shift key reaches
				// the page; Firefox uses the element click.
				if (OwnerBrowser.BrowserType != BrowserType.FireFox)
					OwnerBrowser.Manager.Desktop.Mouse.Click(MouseClickType.LeftClick, dateToClick.GetRectangle());
				else
					dateToClick.Click();

				// Shift is released only on success; if the click throws, the key stays down.
				OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Shift);
			}
		}

		/// <summary>
		/// Select a date from a specific culture within a calendar
		/// </summary>
		/// <param name="selectedDate"></param>
		/// <param name="currentCalendarCulture"></param>
		public void SelectDate(DateTime selectedDate, string currentCalendarCulture)
		{
			SelectDate(selectedDate, currentCalendarCulture, false);
		}

		/// <summary>
		/// Selects a given date (in the current culture) from the calendar
		/// </summary>
		/// <param name="selectedDate"></param>
		public void SelectDate(DateTime selectedDate)
		{
			// Uses the test machine's current culture, which must match the calendar's culture or
			// the title will not be found.
			CultureInfo culture = CultureInfo.CurrentCulture;
			string dateFormat = "dddd, MMMM dd, yyyy";
			string title = selectedDate.ToString(dateFormat, culture);

			HtmlControl dateToClick = this.Find.ByAttributes<HtmlTableCell>("title=" + title);

			if (dateToClick == null)
				throw new InvalidOperationException("Date selection action failure: cannot locate cell with title '" + title + "'.");

			dateToClick.Click();
		}

		/// <summary>
		/// Selects a date within the calendar
		/// by utilising the given date time value, complete with the current calendar culture specified
		/// </summary>
		/// <param name="dateTimeValue"></param>
		/// <param name="currentCalendarCulture"></param>
		public void SelectDate(string dateTimeValue, string currentCalendarCulture)
		{
			// The string is parsed in the calendar's culture, so "04/06/2013" means 4 June under
			// en-GB and April 6 under en-US.
			DateTime convertedValue = DateTime.Parse(dateTimeValue, CultureInfo.GetCultureInfo(currentCalendarCulture));
			SelectDate(convertedValue, currentCalendarCulture);
		}

		/// <summary>
		/// Selects a date within the calendar
		/// by utilising the given date time value, complete with the current calendar culture specified
		/// </summary>
		/// <param name="dateTimeValue"></param>
		/// <param name="currentCalendarCulture"></param>
		/// <param name="isRangeSelection"></param>
		public void SelectDate(string dateTimeValue, string currentCalendarCulture, bool isRangeSelection)
		{
			DateTime convertedValue = DateTime.Parse(dateTimeValue, CultureInfo.GetCultureInfo(currentCalendarCulture));
			SelectDate(convertedValue, currentCalendarCulture, isRangeSelection);
		}

		/// <summary>
		/// Selects a date within the calendar
		/// by utilising the given date time value complete with the current culture specified
		/// </summary>
		/// <param name="dateTimeValue"></param>
		public void SelectDate(string dateTimeValue)
		{
			DateTime convertedValue = DateTime.Parse(dateTimeValue, CultureInfo.CurrentCulture);
			SelectDate(convertedValue);
		}

		/// <summary>
		/// Checks if the date exists within the HtmlTableCell collection and navigates prior to or after the month and year
		/// where the initial populated calendar month selection and year selection
		/// </summary>
		/// <param name="dateToNavigate"></param>
		public void NavigateToDate(DateTime dateToNavigate)
		{
			// Computed date to pass to function
			string computedDate = "[" + dateToNavigate.Year.ToString() + "," + dateToNavigate.Month.ToString() + "," + dateToNavigate.Day.ToString() + "]";
			// Sends the date as a [year, month, day] array with month 1 to 12, for example
			// [2013,6,4].
			string methodtoExecute = string.Format("navigateToDate({0})", computedDate);
			CallMethod<string>(methodtoExecute);
		}

		/// <summary>
		/// Navigates to a calendar by specifying the day month and year manually 
		/// </summary>
		/// <param name="year"></param>
		/// <param name="month"></param>
		/// <param name="day"></param>
		public void NavigateToDate(int year, int month, int day)
		{
			// Invalid parts, such as day 31 in April, throw here before anything is sent to the
			// browser.
			NavigateToDate(new DateTime(year, month, day));
		}


		/// <summary>
		/// Invokes a telnerik column header click event
		/// </summary>
		/// <param name="dayOfWeek"></param>
		public void ColumnHeaderClick(string dayOfWeek)
		{
			HtmlControl temporaryControl = this.Find.ByAttributes<HtmlTableCell>("title=" + dayOfWeek);

			if (temporaryControl == null)
				throw new InvalidOperationException("Date selection action failure: cannot locate cell with title '" + dayOfWeek + "'.");

			temporaryControl.Click();
		}

		/// <summary>
		/// Invokes a Telerik row header click event
		/// </summary>
		/// <param name="weekNumber"></param>
		public void RowHeaderClick(int weekNumber)
		{
			// Week-number cells are taken as leaf cells whose text is exactly the number; the
			// first match is clicked, and in multiview that may be in any month shown.
			HtmlControl temporaryControl = this.Find.ByCustom<HtmlTableCell>(cell => cell.BaseElement.Children.Count == 0 && cell.InnerText.Equals(weekNumber.ToString()));

			if (temporaryControl == null)
				throw new InvalidOperationException("Date selection action failure: cannot locate cell for week number '" + weekNumber.ToString() + "'.");

			temporaryControl.Click();
		}

		/// <summary>
		/// Clicks the view selector (applicable for multi-month calendars)
		/// </summary>
		public void ViewSelectorClick()
		{
			viewSelector.Click();
		}

		/// <summary>
		/// Navigates to the next month
		/// </summary>
		public void Next()
		{
			nextLink.Click();
		}

		/// <summary>
		/// Navigates forward using the fast next link (">>")
		/// </summary>
		public void FastNext()
		{
			fastNextLink.Click();
		}

		/// <summary>
		/// Navigates to the previous month
		/// </summary>
		public void Previous()
		{
			prevLink.Click();
		}

		/// <summary>
		/// Navigates back using the fast previous link ("&lt;&lt;")
		/// </summary>
		public void FastPrevious()
		{
			fastPrevLink.Click();
		}

		#endregion

		#region Internal Calls
		/// <summary>
		/// Function that converts string parts of the Calendar view to Date String ( Private function to be used internally )
		/// </summary>
		/// <param name="dateString"></param>
		/// <returns></returns>
		static DateTime ConvertDateString(string dateString)
		{
			// Split the date strin by ','
			string[] dateParts = dateString.Split(new char[] { ',' });

			// Calender server commands
			int year = int.Parse(dateParts[0]);
			// A string with fewer than three comma parts makes the indexing throw.
			int month = int.Parse(dateParts[1]);
			int day = int.Parse(dateParts[2]);

			return new DateTime(year, month, day);
		}

		/// <summary>
		/// Initializes the control locator expression for method
		/// </summary>
		private void InitializeCalendarLocator()
		{
			// The class match is partial, so it also matches other elements whose class contains
			// "RadCalendar_".
			this.calendarLocator = new HtmlFindExpression(
				"class=~RadCalendar_");
		}

		#endregion
	}
}
