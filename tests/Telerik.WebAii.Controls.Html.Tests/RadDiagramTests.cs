using System.Globalization;
using System.Threading;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A diagram (046) whose client object holds its widget's zoom.
    public partial class WebControlWrappersTests
    {
        private const string RadDiagramPage =
            "<html><body><div id='diagram' class='RadDiagram RadDiagram_Default'></div>" +
            "<script>" +
            "var zoom = 1, diagram = { kendoWidget: { zoom: function (value) { if (value !== undefined) zoom = value; return zoom; } } };" +
            "window.$find = function (id) { return id === 'diagram' ? diagram : null; };" +
            "</script></body></html>";

        [Fact]
        public void A_diagram_s_fractional_zoom_is_read_back_on_a_comma_decimal_culture()
        {
            Open("diagram.html", RadDiagramPage);
            RadDiagram diagram = _browser.Find.ById<RadDiagram>("diagram");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                diagram.Zoom = 1.5m;

                Assert.Equal(1.5m, diagram.Zoom);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
