namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Exceptions;
    using Telerik.WebAii.Controls.Xaml;
    using System.Drawing;
    using System;
    using System.Collections.Generic;
    using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	/// <summary>
	/// Represents the Calendar Panel - an intance of the RadUniformGrid control.
	/// </summary>
	public class CalendarPanel : RadUniformGrid
	{
		/// <summary>
		/// Constructs a CalendarPanel instance.
		/// </summary>
		public CalendarPanel()
		{
		}

		#region CalendarPanel

		#region Methods

		/// <summary>
		/// Clicks on a specified Calendar Button, based on its Text and Occurrence within the CalendarView.
		/// </summary>
		/// <param name="buttonText">The Text of the desired CalendarButton.</param>
		/// <param name="occurrence">The occurrence of the CalendarButton within the parent CalendarView.</param>
		public void ButtonClick(string buttonText, int occurrence)
		{
			// Throws when no button has this text or the occurrence is out of range.
			FrameworkElement beginEditButton = this.GetButton(buttonText, occurrence);
			beginEditButton.User.Click();
			// Refresh after the click so later reads see the new calendar view.
			this.Refresh();
		}

		/// <summary>
		/// Selects a range between two days, in the current calendar view.
		/// </summary>
		/// <param name="firstDay">The first day of the selected range.</param>
		/// <param name="lastDay">The last day of the selected range.</param>
		public void SelectDayRange(string firstDay, string lastDay)
		{
			// Uses the first occurrence of each text; pass explicit occurrences when a day number
			// appears twice in the view.
			SelectDayRange(firstDay, 0, lastDay, 0);
		}

		/// <summary>
		/// Selects a range between two days, in the current calendar view.
		/// </summary>
		/// <param name="firstDay">The first day of the selected range.</param>
		/// <param name="firstDayOccurrence">The occurence of the firstDay, if there are more than one in the subject view.</param>
		/// <param name="lastDay">The last day of the selected range.</param>
		/// <param name="lastDayOccurrence">The occurence of the lastDay, if there are more than one in the subject view.</param>
		public void SelectDayRange(string firstDay, int firstDayOccurrence, string lastDay, int lastDayOccurrence)
		{
			// Centre points in screen coordinates, as the desktop mouse drag needs.
			System.Drawing.Point firstDayPoint = UserInteractionHelper.GetCenterPoint(this.GetButton(firstDay, firstDayOccurrence).GetScreenRectangle());
			System.Drawing.Point lastDayPoint = UserInteractionHelper.GetCenterPoint(this.GetButton(lastDay, lastDayOccurrence).GetScreenRectangle());
			// Drag from the first day to the last; the range is whatever the calendar selects for
			// that gesture.
			this.Application.Desktop.Mouse.DragDrop(firstDayPoint, lastDayPoint);
		}

		/// <summary>
		/// Gets a CalendarButton with a certain date text in the current CalendarView.
		/// </summary>
		/// <param name="dateText">Target button date text.</param>
		/// <returns>CalendarButton</returns>
		public CalendarButton GetButton(string dateText)
		{
			return GetButton(dateText, 0);
		}

		/// <summary>
		/// Gets a CalendarButton with a certain date text and occurence in the Current CalendarView.
		/// </summary>
		/// <param name="buttonText">Text of the button you want to find.</param>
		/// <param name="occurrenceIndex">
		/// If more than 1 buttons are found, this parameter designates which one of them should be returned.
		/// </param>
		/// <returns>CalendarButton</returns>
		public CalendarButton GetButton(string buttonText, int occurrenceIndex)
		{
			IList<CalendarButton> foundButtons = GetButtons(buttonText);

			if (foundButtons.Count == 0)
			{
				throw new ArgumentException("Cannot locate button with text '" + buttonText + "'!");
			}

			int foundButtonCount = foundButtons.Count;
			// Occurrence is zero based: with 2 matches, indexes 0 and 1 are valid and 2 throws.
			if (foundButtonCount <= occurrenceIndex)
			{
				throw new ArgumentOutOfRangeException("The passed occurence index '" + occurrenceIndex + "' is out of range of the button count '" + foundButtonCount + "'!");
			}

			return foundButtons[occurrenceIndex];
		}

		/// <summary>
		/// Determines whether current CalendarView contains a button with a certain Text
		/// </summary>
		/// <param name="buttonText">The text of the button you want to find in the view.</param>
		/// <returns>true, if a button with the corresponding text was found; false otherwise.</returns>
		public bool ContainsButton(string buttonText)
		{
			// Counts any element with this text content, not only calendar buttons.
			return this.Find.AllByTextContent(buttonText).Count > 0;
		}

		/// <summary>
		/// Gets a collection with the buttons with a certain text in the calendar view.
		/// </summary>
		/// <param name="buttonText">Text of the buttons to find.</param>
		/// <returns>Collection of calendar buttons.</returns>
		public IList<CalendarButton> GetButtons(string buttonText)
		{
			// Matches are in the order the finder returns them, which sets the meaning of an
			// occurrence index.
			IList<FrameworkElement> textBlocks = this.Find.AllByTextContent(buttonText);
			return GetButtons(textBlocks);
		}

		private static IList<CalendarButton> GetButtons(IList<FrameworkElement> textBlocks)
		{
			IList<CalendarButton> resultButtons = new List<CalendarButton>();
			foreach (FrameworkElement element in textBlocks)
			{
				// Non-TextBlock matches are skipped, so the result can be shorter than the match
				// list.
				Wpf.TextBlock textBlock = element.CastAs<Wpf.TextBlock>();
				if (textBlock != null)
				{
					// Adds null when the TextBlock has no CalendarButton ancestor, so callers can
					// see null entries.
					resultButtons.Add(textBlock.Parent<CalendarButton>());
				}
			}

			return resultButtons;
		}

		#endregion		
		#endregion
	}
}
