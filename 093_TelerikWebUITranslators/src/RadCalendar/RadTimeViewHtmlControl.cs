/*
 * Wraps the RadTimeView popup as a findable HTML control. Its locator matches a div whose id
 * contains timeView_wrapper, and Culture reads the client-side culture through a script call.
 * SelectTime formats the requested time as a short time string in the given culture and clicks the
 * anchor whose text equals it.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using System.Globalization;
using System.Threading;

namespace Telerik.Web.UI.Translators.RadCalendar
{
	public class RadTimeViewHtmlControl : HtmlContainerControl
	{
		private FindParam timeViewLocator;

		public RadTimeViewHtmlControl() : base()
		{
			this.InitializaTimeViewLocator();
		}
		
		public RadTimeViewHtmlControl(Element element): base(element)
		{
			this.InitializaTimeViewLocator();
		}

		public override FindParam Locator
		{
			get { return this.timeViewLocator; }
		}

		public string Culture
		{
			get
			{
				return this.CallMethod<string>(string.Format("get_culture()"), null);
			}
		}

		public override void AssignElement(Element e)
		{
			base.AssignElement(e);
			this.ValidateControl();
		}

		public void SelectTime(DateTime selectedTime, string currentCulture)
		{
            // Sets the culture of the calling thread, and it stays set after this method returns.
            // ToShortTimeString then uses it, so 14:30 becomes "2:30 PM" under en-US, and that
            // text must match the cell text exactly.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(currentCulture);
            string timeString = selectedTime.ToShortTimeString();

            HtmlAnchor hourCell = Find.ByParam<HtmlAnchor>(new FindParam(FindType.Text, timeString));

            if (hourCell == null)
            {
                throw new InvalidOperationException("Time selection action failure: cannot locate cell containing text '" + timeString + "'.");
            }
            else
            {
                hourCell.Click();
            }
		}

		
		private void InitializaTimeViewLocator()
		{
			this.timeViewLocator = new FindParam(new string[] { "id=~timeView_wrapper" }  ) { TagName = "div" };
		}

	}
}
