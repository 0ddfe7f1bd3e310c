using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.WebAii.Controls.Html;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Telerik WebAii Control: RadCalendar.
	/// <para>
	/// Object repository for telerik ASP.NET Calendar.
	/// You can automate the calendar's information retrieval and interactions.<br/>
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>
	/// When automating a Telerik RadCalendar control on 2008/2008R2 installations, follow these steps:<br />
	/// 1. First create an instance of the control with the
	/// <see href="Automating_Controls"/> methods provided by <see cref="ArtOfTest.WebAii.Controls.HtmlControls.Find"/> class.<br />
	/// 2. Then, the control provides a couple of methods that you can use to interact with the calendar -
	/// <see cref="SelectDate(string)"/>, <see cref="Next"/>, <see cref="Previous"/>, <see cref="FastNext"/>, <see cref="FastPrevious"/>,
	/// <see cref="NavigateToDate(DateTime)"/>, <see cref="RowHeaderClick(int)"/>, <see cref="ColumnHeaderClick(string)"/>,
	/// <see cref="ViewSelectorClick"/><br />
	/// 3. Finally, the <see cref="ControlAssert"/> method provides the necessary methods for asserting
	/// the control's properties.<br />
	/// </para>
	/// </remarks>
	public class RadCalendar : BaseCalendar
	{
		/// <summary>
		/// Control locator expression.
		/// </summary>
		private HtmlFindExpression calendarLocator;

		/// <summary>
		/// The teleric calendar title cell representing the calendar title (ex. May 2007).
		/// </summary>
		private HtmlTableCell calendarTitleCell;

		/// <summary>
		/// The calendar id holder used in combination with the RadCalendar.ClientSideLocator property.
		/// </summary>
		private string calendarId;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RadCalendar()
		{			
			// Call static method to return the locator expression for
			// this control.
			InitializeCalendarLocator();
		}

		/// <summary>
		/// The base constructor of the control.
		/// </summary>
		/// <param name="element"></param>
		public RadCalendar(Element element) : base(element)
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
				return calendarLocator;
			}
		}

		/// <summary>
		/// Gets the calendar title cell's text value, which could be in the format of 
		/// "March 2007", if the source Calendar is a result of a fast navigation click,
		/// or "4 - 10 June 2013", if the source Calendar is a result of a DatePicker target click.
		/// </summary>
		public string TitleText
		{
			get
			{
				return this.calendarTitleCell.TextContent;
			}
		}

		/// <summary>
		/// Calendar - specific client side expression.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				// The base locator is reused; this class's calendarId field is never assigned.
				return base.ClientSideLocator;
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
					// The title here is a table cell, matched by its exact class.
					this.calendarTitleCell = this.Find.ByAttributes<HtmlTableCell>("class=rcTitle");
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
		/// Opens the fast navigation popup. Works on DatePicker
		/// </summary>
		public void OpenFastNavigation()
		{
			this.calendarTitleCell.Click();
		}

		#endregion

		#region Internal Calls

		/// <summary>
		/// Initializes the control locator expression for method
		/// </summary>
		private void InitializeCalendarLocator()
		{
			// Requiring a table tag keeps this from matching the div-based markup handled by
			// RadCalendarLite.
			this.calendarLocator = new HtmlFindExpression(
				"class=~RadCalendar_",
				"tagname=table");
		}
		#endregion
	}
}
