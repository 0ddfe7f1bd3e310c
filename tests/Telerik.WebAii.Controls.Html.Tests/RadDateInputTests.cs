using System;
using System.Globalization;
using System.Threading;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A date input (046) with a day-first date format, holding 3 February 2024; the page's Date.format takes the
    // pattern's d, dd, M, MM and yyyy as the library's does.
    public partial class WebControlWrappersTests
    {
        private const string RadDateInputPage =
            "<html><body><span id='date_wrapper' class='RadInput RadInput_Default'><input id='date' class='riTextBox'></span>" +
            "<script>" +
            "Date.prototype.format = function (pattern) { var date = this; return pattern.replace(/yyyy|MM|M|dd|d/g, function (part) {" +
            "  return { yyyy: date.getFullYear(), MM: ('0' + (date.getMonth() + 1)).slice(-2), M: date.getMonth() + 1," +
            "    dd: ('0' + date.getDate()).slice(-2), d: date.getDate() }[part]; }); };" +
            "function DateInput() { } DateInput.getName = function () { return 'Telerik.Web.UI.RadDateInput'; };" +
            "DateInput.prototype = { constructor: DateInput, isEmpty: function () { return false; }, get_dateFormat: function () { return 'dd/MM/yyyy'; }," +
            "  get_selectedDate: function () { return new Date(2024, 1, 3); } };" +
            "var input = new DateInput();" +
            "window.$find = function (id) { return id === 'date' ? input : null; };" +
            "</script></body></html>";

        [Fact]
        public void A_day_first_date_input_s_selected_date_is_read_on_a_month_first_culture()
        {
            Open("dateinput.html", RadDateInputPage);
            RadDateInput input = _browser.Find.ById<RadDateInput>("date_wrapper");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(new DateTime(2024, 2, 3), input.SelectedDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
