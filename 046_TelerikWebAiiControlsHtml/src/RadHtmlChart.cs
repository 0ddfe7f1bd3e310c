using System;
using System.Globalization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the chart's outer div and reads its state through the client object that $find returns
    /// for the control's ID. Every CallMethod call below runs a script against that object, so the
    /// chart must be rendered and initialised before any property is read.
    /// </summary>
    public class RadHtmlChart : HtmlContainerControl
    {
        HtmlFindExpression htmlChartLocator;

        /// <summary>
        /// Constructor to be used by the user.
        /// </summary>
        public RadHtmlChart()
            : base()
        {
            // Both constructors set the locator, so an instance built either way can be found on
            // the page by the same expression.
            InitializeHtmlChartLocator();
        }

        /// <summary>
        /// Do not use.
        /// </summary>
        public RadHtmlChart(Element element)
            : base(element)
        {
            InitializeHtmlChartLocator();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return htmlChartLocator; }
        }

        /// <summary>
        /// Get the JavaScript Find Expression that allows direct access to this artifact Javascript object.
        /// </summary>
        public override string ClientSideLocator
        {
            // The client object is reached by the element's ID, so a chart without an ID cannot be
            // driven through this wrapper.
            get { return string.Format("$find('{0}')", this.ID); }
        }

        /// <summary>
        /// Client ID of the RadChart.
        /// </summary>
        public string ClientId
        {
            get { return this.ID; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this RadHtmlChart is visible on the web page.
        /// </summary>
        /// <returns>
        ///  A value indicating whether this RadHtmlChart is visible on the web page.
        /// </returns>  
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                // The lower-casing turns True or False into the script literals true and false.
                // Without it the script would refer to an undefined name.
                var target = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Gets or sets the chart width.
        /// </summary>
        public int Width
        {
            get
            {
                // The client returns a CSS length such as "400px". Unit.Parse strips the unit and
                // the value is truncated to an int, so "400.7px" gives 400.
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_width()")).Value;
            }
            set
            {
                // The width is passed as a quoted string, so the client receives "300" rather than
                // the number 300.
                var target = String.Format("set_width('{0}')", value);
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Gets or sets the chart height.
        /// </summary>
        public int Height
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_height()")).Value;
            }
            set
            {
                var target = String.Format("set_height('{0}')", value);
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Check if the animation is on or off.
        /// </summary>
        /// <returns>
        /// A value indicating whether this chart has enabled animation.
        /// </returns>
        public bool Animation
        {
            get
            {
                return this.CallMethod<bool>("get_transitions()");
            }
        }

        /// <summary>
        /// Return the chart's Title.
        /// </summary>
        public string Title
        {
            get
            {
                // An empty _chartConfig is taken to mean the chart was built without a stored
                // config. In that case the title is read from the live widget options instead.
                var isConfig = this.CallMethod<string>("_chartConfig");
                if (isConfig == "")
                    return this.CallMethod<string>("get_kendoWidget().options.title.text");
                else
                    return this.CallMethod<string>("_chartConfig.title.text");

            }

        }

        /// <summary>
        /// Return the chart's XAxis Title.
        /// </summary>
        public string XAxisTitle
        {
            get
            {
                var isConfig = this.CallMethod<string>("_chartConfig");
                if (isConfig != "")
                {
                    // One value axis title is joined per axis, separated by ", ". For two axes
                    // titled A and B this gives "A, B". An axis without a title makes the whole
                    // read fail.
                    string script =
                          "var titles=''; var chartConfig = $find('" + this.ID + "')._chartConfig; for(var i = 0; i < chartConfig.valueAxis.length;i++) {  var title = chartConfig.valueAxis[i].title; titles = titles + title.text; if(i != chartConfig.valueAxis.length -1) { titles = titles + ', ';}} titles;";
                    // The script runs twice, once for the check and once for the value. The
                    // literal text "undefined" is mapped to an empty string.
                    if (OwnerBrowser.Actions.InvokeScript(script) != "undefined")
                        return (OwnerBrowser.Actions.InvokeScript(script));
                    else return "";
                }
                else
                    return this.CallMethod<string>("get_kendoWidget().options.valueAxis.title.text");
            }

        }

        /// <summary>
        /// Return the chart's YAxis Title.
        /// </summary>
        public string YAxisTitle
        {
            get
            {
                var isConfig = this.CallMethod<string>("_chartConfig");
                if (isConfig == "")
                    return this.CallMethod<string>("get_kendoWidget().options.categoryAxis.title.text");
                else
                    return this.CallMethod<string>("_chartConfig.categoryAxis.title.text");
            }

        }

        /// <summary>
        /// Get the length of the series of the current chart.
        /// </summary>
        public int SeriesNumber
        {
            get
            {
                // The series count comes back as text and is parsed the same way as a pixel
                // length. For example, "3" gives 3.
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("_chartObject.options.series.length")).Value;
            }
        }

        /// <summary>
        /// Get the type of the chart.
        /// </summary>
        public HtmlChartType ChartType
        {
            get
            {
                var type = this.CallMethod<string>("_chartObject.options.series[0].type");
                // The client type string must match an HtmlChartType member name exactly,
                // including case, or Enum.Parse throws. Only the first series is looked at.
                return (HtmlChartType)Enum.Parse(typeof(HtmlChartType), type.ToString());
            }
        }

        /// <summary>
        /// Get the size of the markers in the chart. (Only the Scatter chart and Line chart have markers)
        /// </summary>
        public int MarkersSize
        {
            get
            {
                try
                {
                    // Any failure in the script call is reported as a missing markers setting for
                    // the first series' type. Reading ChartType inside the handler can itself
                    // throw.
                    return this.CallMethod<int>("_chartObject.options.series[0].markers.size");
                }
                catch (Exception)
                {
                    throw new NullReferenceException(string.Format("{0} series type doesn't have markers appearance.", ChartType));
                }
            }
        }

        /// <summary>
        /// Get the markers border color of the chart. (Only the Scatter chart and Line chart have markers)
        /// </summary>
        public string MarkersBorderColor
        {
            get
            {
                try
                {
                    return this.CallMethod<string>("_chartObject.options.series[0].markers.border.color");
                }
                catch (Exception)
                {
                    throw new NullReferenceException(string.Format("{0} series type doesn't have markers appearance.", ChartType));
                }
            }
        }

        /// <summary>
        /// Get the markers border width of the chart. (Only the Scatter chart and Line chart have markers) 
        /// </summary>
        public string MarkersBorderWidth
        {
            get
            {
                try
                {
                    return this.CallMethod<string>("_chartObject.options.series[0].markers.border.width");
                }
                catch (Exception)
                {
                    throw new NullReferenceException(string.Format("{0} series type doesn't have markers appearance.", ChartType));
                }
            }
        }

        /// <summary>
        /// Get the markers background of the chart (Only the Scatter chart and Line chart have markers).
        /// </summary>
        public string MarkersBackground
        {
            get
            {
                try
                {
                    return this.CallMethod<string>("_chartObject.options.series[0].markers.background");
                }
                catch (Exception)
                {
                    throw new NullReferenceException(string.Format("{0} series type doesn't have markers appearance.", ChartType));
                }
            }
        }

        /// <summary>
        /// Get the markers visibility status (Only the Scatter chart and Line chart have markers).
        /// </summary>
        public bool MarkersVisibility
        {
            get
            {
                try
                {
                    return this.CallMethod<bool>("_chartObject.options.series[0].markers.visible");
                }
                catch (Exception)
                {
                    throw new NullReferenceException(string.Format("{0} series type doesn't have markers appearance.", ChartType));
                }
            }
        }

        /// <summary>
        /// Get the _layout containing the chart inormations.
        /// </summary>
        public string Layout
        {
            get
            {
                return this.CallMethod<string>("_layout");
            }
        }

        /// <summary>
        /// Get the type of the chart in the Navigator Control (This is available only if the HTML Chart displays the rail layout type).
        /// </summary>
        public string NavigatorChartType
        {
            get
            {
                try
                {
                    // Any failure here is reported as a chart that has no navigator, whatever the
                    // underlying cause was.
                    return this.CallMethod<string>("_chartObject._navigator.options.series[0].type");
                }
                catch (Exception)
                {
                    throw new Exception("Only Stock Charts have navigator.");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the RadControlAssert class.
        /// </summary>
        /// <returns>
        /// RadControlAssert control.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        private void InitializeHtmlChartLocator()
        {
            // The pattern matches by partial class, so any div whose class contains k-chart
            // qualifies.
            this.htmlChartLocator = new HtmlFindExpression(new string[] { "class=~k-chart", "TagName=div" });
        }
    }

}
