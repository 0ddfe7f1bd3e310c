using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Telerik WebAii Control: CalendarFastNavigationPopup
	/// <para>
	/// Telerik's ASP.NET AJAX Calendar exposes so called "fast navigation popup" option when
	/// clicking on the title of the calendar, which most closely opens the current year and month the user is at.
	/// With months selected in table view, years are paging until first year in a collection.
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>When automating a Telerik RadCalendarLite control istance (or another control that contains 
	/// a calendarLite in its implementation), follow these steps:<br />
	/// 1. First create an instance of the control with the
	/// <see href="Automating_Controls"/> methods provided by <see cref="ArtOfTest.WebAii.Controls.HtmlControls.Find"/> class.<br />
	/// Additionally, you can also:<br />
	/// 2. Use FastNavPopUp to interact with the fast navigation popup using the methods of
	/// <see cref="CalendarFastNavigationPopup"/> class.<br />
	/// </para>
	/// <para>As with all WebAii commands, the methods will take care of synchronization between the
	/// test system (ArtOfTest.WebAii.Core.dll) and the browser automatically for you.</para>
	/// </remarks>
	public class CalendarFastNavigationPopup : HtmlContainerControl
	{
		/// <summary>
		/// Control locator expression.
		/// </summary>
		private HtmlFindExpression fastNavLocator;
		/// <summary>
		/// The popup div itself, used for visibility; the locator may match an outer element.
		/// </summary>
		private HtmlDiv fastNavigationPopUp;

		/// <summary>
		/// An object watcher variable that represents the telerik ok button.
		/// </summary>
		private Element theOkButton;

		/// <summary>
		/// An object watcher variable that represents the telerik today button.
		/// </summary>
		private Element todayButton;

		/// <summary>
		/// An object watcher variable that represents the telerik cancel button.
		/// </summary>
		private Element cancelButton;

		private HtmlAnchor previousYearsLink;
		private HtmlAnchor nextYearsLink;
		private HtmlTable fastNavTable;
		private string ownerId;
		private FastNavigationOwnerType ownerType;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CalendarFastNavigationPopup()
		{	
			// Call static method to return the locator expression for
			// this control.
			InitializeFastNavLocator();
		}

		/// <summary>
		/// The base constructor of the control.
		/// </summary>
		/// <param name="element"></param>
		public CalendarFastNavigationPopup(Element element)
			: base(element)
		{
			// Call static method to return the locator expression for
			// this control.
			InitializeFastNavLocator();
		}

		/// <summary>
		/// Specifies the locator expression to use when finding controls of
		/// this type.
		/// </summary>
		public override ArtOfTest.Common.IFindExpression LocatorExpression
		{
			get
			{
				return fastNavLocator;
			}
		}

		/// <summary>
		/// Specifies wether the fast navigation popup is currently opened or not.
		/// </summary>
		public bool IsFastNavigationOpen
		{
			get
			{
				// Throws when AssignElement did not find the popup div.
				return this.fastNavigationPopUp.IsVisible();
			}
		}

		/// <summary>
		/// Calendar - specific client side expression.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				// The popup's client object is reached through the owning calendar or picker, so
				// ownerId must have been resolved first.
				return string.Format("$find('{0}').MonthYearFastNav", this.ownerId);
			}
		}

		/// <summary>
		/// Gets the first year in the year table.
		/// </summary>
		public int FirstYear
		{
			get
			{
				// Assumes the first table under the popup is the month/year grid, with the first
				// year in row 0, column 2.
				HtmlTable table = this.Find.AllByTagName<ArtOfTest.WebAii.Controls.HtmlControls.HtmlTable>("table")[0];
				string innerText = table.Find.ByNodeIndexPath("0/0/2").InnerText;
				return int.Parse(innerText);

			}
		}
	
		/// <summary>
		/// Gets the selected month by name (ex. April, July).
		/// </summary>
		public string SelectedMonth
		{
			get
			{
				// Firefox and Chrome read innerText and other browsers textContent; both give the
				// visible month name.
				if (base.OwnerBrowser.BrowserType == ArtOfTest.WebAii.Core.BrowserType.FireFox || base.OwnerBrowser.BrowserType == ArtOfTest.WebAii.Core.BrowserType.Chrome)
					return CallMethod<string>("SelectedMonthCell.innerText");
				else
					return CallMethod<string>("SelectedMonthCell.textContent");
			}
		}

		/// <summary>
		/// Gets the selected year 
		/// </summary>
		public int SelectedYear
		{
			get
			{
				return CallMethod<int>("Year");
			}
		}

		/// <summary>
		/// Gets the last year in the table (first year + 3 - ex. 2003, 2004, 2005, 2006).
		/// </summary>
		public int LastYear
		{
			get
			{
				// The last year sits in row 4, column 3 of the same grid; with four years shown,
				// for example 2003 to 2006, it equals FirstYear + 3.
				HtmlTable table = Find.AllByTagName<ArtOfTest.WebAii.Controls.HtmlControls.HtmlTable>("table")[0];
				string innerText = table.Find.ByNodeIndexPath("0/4/3").InnerText;
				return int.Parse(innerText);
			}
		}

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
				if (ValidateControl())
				{
					// Certain html elements are scoped within this code block in order to not confuse the automation
					// framework (the parent element 'div' can also contain 'a' elements and automation can be misleaded with
					// default values).
					fastNavigationPopUp = this.Find.ByAttributes<HtmlDiv>("class=~RadCalendarFastNavPopup");
					fastNavTable = this.Find.ByAttributes<HtmlTable>("class=~RadCalendarMonthView");

					// A table id ending in "MonthYearTableViewID" marks a month/year picker owner;
					// any other id is treated as a calendar owner.
					ownerType = fastNavTable.ID.EndsWith("MonthYearTableViewID") ? FastNavigationOwnerType.Picker : FastNavigationOwnerType.Calendar;

					if (ownerType == FastNavigationOwnerType.Calendar)
					{
						// The owner id is the popup table id with the suffix removed, for example
						// "cal1_FastNavPopup" gives "cal1".
						this.ownerId = (this.fastNavigationPopUp.Find.ById<HtmlTable>("~_FastNavPopup")).ID.Replace("_FastNavPopup", string.Empty); // gets the calendar id from the popup

						// Calendar popups wrap the year paging links in cells ending in
						// NextY/PrevY, so the anchor is the cell's first child.
						nextYearsLink = this.Find.ById<HtmlTableCell>("~NextY").ChildNodes[0].As<HtmlAnchor>();
						previousYearsLink = this.Find.ById<HtmlTableCell>("~PrevY").ChildNodes[0].As<HtmlAnchor>();
					}

					else
					{
						this.ownerId = (this.fastNavigationPopUp.Find.ById<HtmlTable>("~_MonthYearTableViewID")).ID.Replace("_MonthYearTableViewID", string.Empty);

						// Month/year pickers expose the paging anchors directly.
						nextYearsLink = this.Find.ById<HtmlAnchor>("~NavigationNextLink");
						previousYearsLink = this.Find.ById<HtmlAnchor>("~NavigationPrevLink");
					}

					// Buttons are not scoped within a certain HTML element, because they are 'a' or 'input'
					// are locateable by id as well.
					todayButton = this.Find.ById("rcMView_Today");
					// These ids are fixed, so with several popups on a page the first match in
					// scope is used.
					cancelButton = this.Find.ById("rcMView_Cancel");
					theOkButton = this.Find.ById("rcMView_OK");
				}
			}

			catch (Exception ex)
			{
				AssignFailed(ex);
				throw;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Invokes the 'Ok' action when the fast navigation popup is open.
		/// </summary>
		public void ClickOk()
		{
			// The buttons render either as anchors or as input buttons, so the tag decides the
			// wrapper used for the click.
			if (theOkButton.TagName == "a")
				theOkButton.As<HtmlAnchor>().Click();
			else // input
				theOkButton.As<HtmlInputButton>().Click();
		}

		/// <summary>
		/// Invokes the 'Today' action when the fast navigation popup is open.
		/// </summary>
		public void ClickToday()
		{
			if (todayButton.TagName == "a")
				todayButton.As<HtmlAnchor>().Click();
			else
				todayButton.As<HtmlInputButton>().Click();
		}

		/// <summary>
		/// Invokes the 'Cancel' action when the fast navigation popup is open.
		/// </summary>
		public void ClickCancel()
		{
			if (cancelButton.TagName == "a")
				cancelButton.As<HtmlAnchor>().Click();
			else
				cancelButton.As<HtmlInputButton>().Click();
		}

		/// <summary>
		/// Invokes the 'Select Previous Years' link click when the fast navigation popup is open.
		/// </summary>
		public void PreviousYears()
		{
			previousYearsLink.Click();
		}

		/// <summary>
		/// Invokes the 'Select Next Years' link click when the fast navigation popup is open.
		/// </summary>
		public void NextYears()
		{
			nextYearsLink.Click();
		}

		/// <summary>
		/// Selects a month from the popup.
		/// If the search term is not found in the popup, the selector will fail.
		/// </summary>
		/// <param name="month">A string representing the month. Valid values ar names like "March" or "May".
		/// You can also use attributes like "Apr" for the abbreviated version.</param>
		public void SelectMonth(string month)
		{
			// Content matching is partial, so a short term such as "Ma" may hit March or May,
			// whichever comes first; a miss returns null and the click throws.
			this.Find.ByContent<HtmlAnchor>(month).Click();
		}

		/// <summary>
		/// Selects a year from the popup.
		/// If the search term is not found in the popup, the selector will fail.
		/// </summary>
		/// <param name="year">A string representing the year.</param>
		public void SelectYear(string year)
		{
			// A year string may also match a longer year that contains it; the first match wins.
			this.Find.ByContent<HtmlAnchor>(year).Click();
		}
		#endregion

		#region Internal Calls
		/// <summary>
		/// Initializes the control locator expression for method
		/// </summary>
		private void InitializeFastNavLocator()
		{
			// Requires a div whose class contains "RadCalendarFastNavPopup".
			this.fastNavLocator = new HtmlFindExpression(
				"class=~RadCalendarFastNavPopup",
				"tagname=div");
		}

		#endregion
	}
}
