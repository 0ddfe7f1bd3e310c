namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	using ArtOfTest.WebAii.Controls.HtmlControls;
	using Telerik.WebAii.Controls.Xaml;
	using ArtOfTest.WebAii.Silverlight;
	using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Exceptions;
    using System;
    using System.Collections.Generic;
    using Wpf = ArtOfTest.WebAii.Controls.Xaml.Wpf;

	/// <summary>
	///  Represents the the CalendarButton.
	/// </summary>
	public class CalendarButton : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, ICalendarButton
	{
		private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
		private static AutomationProperty isFromCurrentViewProperty = new AutomationProperty("IsFromCurrentView", typeof(bool));

		/// <summary>
		/// Constructs a CalendarButton instance.
		/// </summary>
		public CalendarButton()
		{
		}

		#region CalendarButton

		/// <summary>
		/// The value of the IsSelected property of the CalendarButton.
		/// </summary>
		public bool IsSelected
		{
			get { return (bool)GetProperty(isSelectedProperty); }
		}

		/// <summary>
		/// The value of the IsFromCurrentView property of the CalendarButton.
		/// </summary>
		public bool IsFromCurrentView
		{
			get { return (bool)GetProperty(isFromCurrentViewProperty); }
		}

		/// <summary>
		/// The occurrence of the CalendarButton's Text within a specified CalendarView.
		/// </summary>
		public int TextOccurrence
		{
			get
			{
				// Needs a CalendarPanel ancestor; without one the next line fails.
				CalendarPanel Calendar = Parent<CalendarPanel>();
				// Buttons are matched by text, and the index in this list is the occurrence used
				// by CalendarPanel.GetButton.
				IList<CalendarButton> calendarButtons = Calendar.GetButtons(this.Text);

				for (int i = 0; i < calendarButtons.Count; i++)
				{
					// TagNameIndex tells apart buttons with the same text, such as a day number
					// shown twice from adjacent months.
					if (calendarButtons[i].TagNameIndex == this.TagNameIndex)
					{
						return i;
					}
				}
				//If for some reason the occurrence isn't found:
				return -1;
			}
		}

		/// <summary>
		/// Determines whether the button is today. Checks whether the "TodayVisual" template visual is visible.
		/// </summary>
		public bool HasTodayBackground
		{
			get
			{
				// Throws a null reference error when the template has no TodayVisual part, unlike
				// IsFocused which throws an argument error.
				return Find.ByName<Wpf.Rectangle>("TodayVisual").Visibility == Visibility.Visible;
			}
		}

		/// <summary>
		/// Determines whether the button has a focus square(the focus square is rendered around the day number when clicked)
		/// </summary>
		public bool IsFocused
		{
			get
			{
				Wpf.Border element = this.Find.ByName<Wpf.Border>("FocusVisual");

				if (element != null)
				{
					return element.Visibility == Visibility.Visible;
				}
				else
				{
					throw new ArgumentException("Can not find the \"FocusVisual\" border in the button template");
				}
			}
		} 
		#endregion

	}
}
