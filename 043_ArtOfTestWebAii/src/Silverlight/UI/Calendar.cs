using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using System;
using System.Collections.Generic;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	/// <summary>
	/// Represents a System.Windows.Controls.Calendar.
	/// </summary>
	public class Calendar : Control, ICalendar
	{
		#region Sub Element Names

		/// <summary>
		/// These names must match the named parts in the calendar template; a custom template that
		/// renames them needs the virtual lookup properties overridden.
		/// </summary>
		private const string NextButtonName = "NextButton";
		private const string PreviousButtonName = "PreviousButton";
		private const string HeaderButtonName = "HeaderButton";
		private const string MonthViewElementName = "MonthView"; // Month items panel
		private const string YearViewElementName = "YearView"; // Year items panel

		#endregion
		#region constructor & members
	
		public Calendar()
		{

		}

		public static AutomationProperty IsTodayHighlightedProperty = new AutomationProperty("IsTodayHighlighted", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsTodayHighlighted of the element.
		/// </summary> 
		public bool IsTodayHighlighted
		{
			get { return (bool)this.GetProperty(IsTodayHighlightedProperty); }
			set { this.SetProperty(IsTodayHighlightedProperty, value); }
		}


		public static AutomationProperty DisplayModeProperty = new AutomationProperty("DisplayMode", typeof(CalendarMode));

		/// <summary>
		/// Gets or sets a value indicating the DisplayMode of the element.
		/// </summary> 
		public CalendarMode DisplayMode
		{
			get { return (CalendarMode)this.GetProperty(DisplayModeProperty); }
			set { this.SetProperty(DisplayModeProperty, value); }
		}


		public static AutomationProperty FirstDayOfWeekProperty = new AutomationProperty("FirstDayOfWeek", typeof(DayOfWeek));

		/// <summary>
		/// Gets or sets a value indicating the FirstDayOfWeek of the element.
		/// </summary> 
		public DayOfWeek FirstDayOfWeek
		{
			get { return (DayOfWeek)this.GetProperty(FirstDayOfWeekProperty); }
			set { this.SetProperty(FirstDayOfWeekProperty, value); }
		}


		public static AutomationProperty SelectionModeProperty = new AutomationProperty("SelectionMode", typeof(CalendarSelectionMode));

		/// <summary>
		/// Gets or sets a value indicating the SelectionMode of the element.
		/// </summary> 
		public CalendarSelectionMode SelectionMode
		{
			get { return (CalendarSelectionMode)this.GetProperty(SelectionModeProperty); }
			set { this.SetProperty(SelectionModeProperty, value); }
		}


		public static AutomationProperty SelectedDateProperty = new AutomationProperty("SelectedDate", typeof(DateTime?));

		/// <summary>
		/// Gets or sets a value indicating the SelectedDate of the element.
		/// </summary> 
		public DateTime? SelectedDate
		{
			get { return (DateTime?)this.GetProperty(SelectedDateProperty); }
			set { this.SetProperty(SelectedDateProperty, value); }
		}


		public static AutomationProperty DisplayDateProperty = new AutomationProperty("DisplayDate", typeof(DateTime));

		/// <summary>
		/// Gets or sets a value indicating the DisplayDate of the element.
		/// </summary> 
		public DateTime DisplayDate
		{
			get { return (DateTime)this.GetProperty(DisplayDateProperty); }
			set { this.SetProperty(DisplayDateProperty, value); }
		}


		public static AutomationProperty DisplayDateStartProperty = new AutomationProperty("DisplayDateStart", typeof(DateTime?));

		/// <summary>
		/// Gets or sets a value indicating the DisplayDateStart of the element.
		/// </summary> 
		public DateTime? DisplayDateStart
		{
			get { return (DateTime?)this.GetProperty(DisplayDateStartProperty); }
			set { this.SetProperty(DisplayDateStartProperty, value); }
		}


		public static AutomationProperty DisplayDateEndProperty = new AutomationProperty("DisplayDateEnd", typeof(DateTime?));

		/// <summary>
		/// Gets or sets a value indicating the DisplayDateEnd of the element.
		/// </summary> 
		public DateTime? DisplayDateEnd
		{
			get { return (DateTime?)this.GetProperty(DisplayDateEndProperty); }
			set { this.SetProperty(DisplayDateEndProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Calendar lives in the System.Windows.Controls assembly, so its key differs from the
			// core controls in System.Windows.
			return "System.Windows.Controls.Calendar, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

		#endregion

		/// <summary>
		/// SelectedDates has only a getter; selecting dates goes through SelectDates instead.
		/// </summary>
		public static AutomationProperty SelectedDatesProperty = new AutomationProperty("SelectedDates", typeof(SelectedDatesCollection));

		public SelectedDatesCollection SelectedDates
		{
			get { return (SelectedDatesCollection)this.GetProperty(SelectedDatesProperty); }
		}

		#region ICalendar Members

		/// <summary>
		/// Each part is looked up by name on every read, so null comes back when the template does
		/// not have a part of that name.
		/// </summary>
		public virtual FrameworkElement NextButton
		{
			get { return XamlControlHelper.FindElementByName(this, NextButtonName); }
		}

		public virtual FrameworkElement PreviousButton
		{
			get { return XamlControlHelper.FindElementByName(this, PreviousButtonName); }
		}

		public virtual FrameworkElement MonthViewElement
		{
			get { return XamlControlHelper.FindElementByName(this, MonthViewElementName); }
		}

		public virtual FrameworkElement YearViewElement
		{
			get { return XamlControlHelper.FindElementByName(this, YearViewElementName); }
		}

		public virtual FrameworkElement HeaderButton
		{
			get { return XamlControlHelper.FindElementByName(this, HeaderButtonName); }
		}

		/// <summary>
		/// Performs the given navigation action on the calendar. 
		/// For month based calendar these will be Next and Previous. 
		/// For year based calendar these will be Next and previous ten years.
		/// </summary>
		/// <param name="direction"></param>
		public void Navigate(CalendarNavigationDirection direction)
		{
			(Application as SilverlightApp).OwnerBrowser.Window.SetFocus();
			// The helper is given the button names, not the buttons, and finds them itself; the
			// forward or back step is one month in month mode and ten years in decade mode.
			XamlControlHelper.NavigateCalendar(this, direction, NextButtonName, PreviousButtonName);
		}


		/// <summary>
		/// Selects a month based on the given 1-based integer value. This calendar must be in 
		/// year view (DisplayMode property = Year for this element) for this method to work, otherwise
		/// InvalidOperationException is thrown.
		/// </summary>
		/// <param name="month">The 1-Base month value to select. January = 1 while December = 12</param>
		public void SelectMonth(int month)
		{
			// DisplayMode is checked first so a month click is never sent while the year items are
			// not on screen.
			if(this.DisplayMode != CalendarMode.Year)
			{
				throw new InvalidOperationException("Cannot select a month unless calendar is in year display mode!");
			}
			(Application as SilverlightApp).OwnerBrowser.Window.SetFocus();
			// The month is 1-based, January = 1 to December = 12; the window is focused first so
			// the click reaches the plugin.
			XamlControlHelper.SelectCalendarMonth(this, month);
		}

		/// <summary>
		/// Selects a year given numerical value. This calendar must be in 
		/// decade display mode (DisplayMode property = Decade for this element) for this method to work, otherwise
		/// InvalidOperationException is thrown. The given year value must be within the decade display range. 
		/// Otherwise ArgumentException is thrown.
		/// </summary>
		/// <param name="year">A 4-digit number indicating the year to select.</param>
		public void SelectYear(int year)
		{
			// Year selection needs decade mode, one level above the Year mode that SelectMonth
			// requires.
			if (this.DisplayMode != CalendarMode.Decade)
			{
				throw new InvalidOperationException("Cannot drill down to a year unless calendar is in decade display mode!");
			}
			(Application as SilverlightApp).OwnerBrowser.Window.SetFocus();
			// The year must lie within the decade on screen; the helper throws ArgumentException
			// otherwise.
			XamlControlHelper.SelectCalendarYear(this, year);
		}

		/// <summary>
		/// Selects the given dates. The list must not contain duplicate dates! We use this API to 
		/// handle both selecting single dates (one item in list) or selecting multiple dates which requires the 
		/// control to be in multiple date selection mode. The dates passed in must not be out of display 
		/// date range, otherwise ArgumentException is thrown.
		/// </summary>
		/// <param name="simulateRealUser">
		/// Whether or not to use the mouse to simulate user actions while selecting the dates.
		/// </param>
		/// <param name="dates">The dates to select</param>
		/// <param name="isInDatePicker">Whether or not the calendar is part of a date picker.</param>
		public void SelectDates(bool simulateRealUser, List<DateTime> dates, bool isInDatePicker)
		{
			// No window focus here, unlike the other actions; the dates must not repeat, and more
			// than one date needs a selection mode that allows several.
			XamlControlHelper.SelectCalendarDates(this, simulateRealUser, dates,isInDatePicker);
		}
		/// <summary>
		/// Zooms the calendar out. (click the keyboard equivalent of clicking the header button) 
		/// </summary>
		public void ZoomOut()
		{
			(Application as SilverlightApp).OwnerBrowser.Window.SetFocus();
			// Each zoom goes up one level, month to year to decade, as if the header button were
			// clicked.
			XamlControlHelper.ZoomCalendarOut(this);
		}
		#endregion
	}
}
