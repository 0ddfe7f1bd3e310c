/*
 * Wraps a month-year picker: OpenFastNavPopup clicks the popup button, and FastNavigationPopup
 * then reaches the opened popup through the picker's month-year table.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
	public class RadMonthYearPicker : RadPicker
	{
		public RadMonthYearPicker()
			: base()
		{ }
		
		public RadMonthYearPicker(Element element)
			: base(element) { }

		public CalendarFastNavigationPopup FastNavigationPopup
		{
			get
			{
				// Yields null while the client reports the popup hidden, so OpenFastNavPopup must
				// come first.
				if (IsFastNavigationPopupOpen)
				{
					string fastNavigationMonthViewID = string.Format("id={0}", PickerId + "_MonthYearTableViewID");
					HtmlFindExpression monthViewLocator = new HtmlFindExpression(fastNavigationMonthViewID, "tagname=table");
					// The parent of this table is wrapped as the popup, and
					// CalendarFastNavigationPopup reads the "_MonthYearTableViewID" id ending as a
					// picker owner.
					return OwnerBrowser.Find.ByExpression<HtmlTable>(monthViewLocator).Parent<CalendarFastNavigationPopup>();
				}

				else
					return null;
			}
		}

		public bool IsFastNavigationPopupOpen
		{
			get
			{
				return CallMethod<bool>("isPopupVisible()", false);
			}
		}

		public void OpenFastNavPopup()
		{
			// A missing button raises a clear error here instead of a null reference on the click.
			if (DatePopUpButton == null)
				throw new InvalidOperationException("FastNavigationPopup popup button is missing!");

			DatePopUpButton.Click();
		}
	}
}
