using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

using Telerik.WebAii.Controls.Html;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Telerik WebAii Control: RadCalendarLite.
	/// <para>
	/// Object repository for telerik ASP.NET Calendar. 
	/// You can automate the calendar's information retrieval and interactions.<br/>
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>RadCalendarLite does not inherit from <see cref="RadCalendar"/>.
	/// <br />In some cases, such as a non-popup RadDatePicker, only RadCalendarLite will
	/// work, because it is similar to the datepicker in markup and the behaviour we are trying to implement.</para>
	/// <para>
	/// When automating a Telerik RadCalendarLite control istance (or another control that contains a calendarLite in its
	/// implementation), follow these steps:<br />
	/// 1. First create an instance of the control with the
	/// <see href="Automating_Controls"/> methods provided by <see cref="ArtOfTest.WebAii.Controls.HtmlControls.Find"/> class.
	/// Additionally, you can also:<br />
	/// 2. Use FastNavPopUp to interact with the fast navigation popup using the methods of
	/// <see cref="CalendarFastNavigationPopup"/> class.
	/// </para>
	/// <para>As with all WebAii commands, the methods will take care of synchronization between the
	/// test system (ArtOfTest.WebAii.Core.dll) and the browser automatically for you.</para>
	/// </remarks>
	public class RadCalendarLite : BaseCalendar
	{
		/// <summary>
		/// Control locator expression.
		/// </summary>
		private HtmlFindExpression calendarLocator;
		
		/// <summary>
		/// The teleric calendar title span representing the calendar title (ex. May 2007).
		/// </summary>
		private HtmlSpan calendarTitleCell;

		/// <summary>
		/// The calendar id holder used in combination with the RadCalendar.ClientSideLocator property.
		/// </summary>
		private string calendarId;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RadCalendarLite()
		{	
			// Call static method to return the locator expression for
			// this control.
			InitializeCalendarLocator();
		}

		/// <summary>
		/// The base constructor of the control.
		/// </summary>
		/// <param name="element"></param>
		public RadCalendarLite(Element element)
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
		public override ArtOfTest.Common.IFindExpression LocatorExpression
		{
			get
			{
				// Shadows the base locator with one that also requires a div, telling this markup
				// apart from the table-based RadCalendar.
				return calendarLocator;
			}
		}

		/// <summary>
		/// Gets the calendar title span's inner text as in "February 2007", "8 - 14 September 2013" for DatePicker or
		/// "March" for MonthYearPicker fast nav. popup.
		/// </summary>
		public string TitleText
		{
			get
			{
				// The title span is set only in AssignElement; before that, or when the control is
				// not valid, it is null.
				return calendarTitleCell.TextContent;
			}
		}

		/// <summary>
		/// Calendar - specific client side expression.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				// Uses this class's own id field, set alongside the base class's field from the
				// same element id.
				return string.Format("$find('{0}')", this.calendarId);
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
					// In this markup the title is a span, not a table cell as in RadCalendar.
					this.calendarTitleCell = this.Find.ByAttributes<HtmlSpan>("class=rcTitle");

					this.calendarId = this.ID;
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
		/// Opens the fast navigation popup. Works on DatePickerLite (DatePicker from the DLL)
		/// </summary>
		public void OpenFastNavigation()
		{
			// Clicking the title opens the popup only when month/year fast navigation is enabled
			// on the calendar.
			this.calendarTitleCell.Click();
		}

		#endregion

		#region Internal Calls

		/// <summary>
		/// Initializes the control locator expression for method
		/// </summary>
		private void InitializeCalendarLocator()
		{
			this.calendarLocator = new HtmlFindExpression(
				"class=~RadCalendar_",
				"tagname=div");
		}
		#endregion
	}
}
