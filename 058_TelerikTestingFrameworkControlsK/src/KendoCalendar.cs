using System;
using System.Globalization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoCalendar : KendoUIControlBase
    {
        public KendoCalendar()
        {
        }

        public KendoCalendar(Element element) : base(element)
        { }

        //*****************************************************************************************

        // Put client-side locators here.
        public override string ClientSideLocator
        {
            get
            {
                // With an empty ID the widget is found by tag name and position among same-tag
                // elements on the page, which breaks if elements are inserted before it.
                if (this.ID != string.Empty)
                {
                    return "$('#" + this.ID + "').data('kendoCalendar')";
                }
                else
                {
                    return "$(\"" + this.BaseElement.TagName + ":eq(" +
                    this.BaseElement.TagNameIndex + ")\").data(\"kendoCalendar\")";
                }
            }
        }

        public bool FooterPresent
        {
            get
            {
                // The footer option comes back as a string; only the literal "false" counts as
                // absent, so an empty or any other value reports a footer.
                if (CallMethod<string>("options.footer").ToLower() == "false")
                    return false;
                return true;
            }
        }

        public string FooterText
        {
            get
            {
                return CallMethod<string>("element.find(\".k-footer a\").text()");
            }
        }

        public string DateValue
        { //returns the value of the date selected by user 
            get
            {
                // Reads the data-value attribute of the selected cell's first child, so it returns
                // the widget's internal value text, not the visible label.
                return CallMethod<string>("element.find(\".k-state-selected\").children().eq(0).attr(\"data-value\")");
            }
        }

        public DateTime CalendarFullDateValue
        {
            get
            {
                try
                {
                    return SelectedDate;
                }
                catch (Exception)
                {
                    // Any parse or script failure yields DateTime.MinValue (1/1/0001), so callers
                    // must treat that value as "no date" rather than catch an exception.
                    return new DateTime(1, 1, 1);
                }
            }
        }

        public string CalendarValue
        {
            get
            {
                return CallMethod<string>("element.find('.k-state-selected').children().eq(0).text()");
            }
        }

        public DateTime SelectedDate
        {
            get 
            { 
                // Reads the widget's selected value as an ISO 8601 UTC string, since the
                // selected cell's text is usually only the day number, and converts it to local
                // time.
                var ff = this.CallMethod<string>("value().toISOString()");
                return DateTime.Parse(ff, CultureInfo.InvariantCulture);
            }
        }

        public void NavigateToPast()
        {
            CallMethod<string>("navigateToPast()");
        }

        public void NavigateToFuture()
        {
            CallMethod<string>("navigateToFuture()");
        }

        public void NavigateUp()
        {
            CallMethod<string>("navigateUp()");
        }

        public void NavigateDown(string downTo)
        {
            // The argument is inserted inside double quotes without escaping, so it must not
            // contain a double quote.
            CallMethod<string>("navigateDown(\"" + downTo + "\")");
        }

        /// <summary>
        /// Select a particular day of the calander
        /// </summary>
        /// <param name="day">Date in the format '29 april 2011' </param>
        [Obsolete]
        public void selectDay(String day)
        {
            // The day text is pasted into new Date(...) unquoted, so it must already be a valid
            // JavaScript expression, for example a quoted date string.
            CallMethod<string>("value(new Date(" + day + "));");
        }

        /// <summary>
        /// Select a particular day of the calander
        /// </summary>
        /// <param name="day">Date in the format '29 april 2011' </param>
        public void SelectDay(String day)
        {
            // Same script as selectDay; the day text is inserted unquoted into new Date(...).
            CallMethod<string>("value(new Date(" + day + "));");
        }

        //-----------------------------------------------

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Runs after base assignment so the element's data-role can be checked against the
            // match expression.
            this.ValidateControl();
        }

        // Provide locating criteria for the control you are implementing
        protected override void InitializeMatchExpression()
        {
            // Matches any element whose data-role is calendar.
            matchExpression = new HtmlFindExpression("data-role=calendar");
        }
    }
}
