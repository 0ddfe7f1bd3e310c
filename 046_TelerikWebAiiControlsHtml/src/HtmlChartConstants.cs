/*
 * Holds the chart key and class names, the chart layouts, and the chart series types.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class HtmlChartConstants
    {
        public const string HtmlChartKey = "RadHtmlChart";
        public const string CssRadHtmlChart = "k-chart";// Not a class.
        public const string HtmlChartTooltip = "k-tooltip";
    }

    /// <summary>
    /// Possible HtmlChart layouts.
    /// </summary>
    public enum HtmlChartLayout
    {
        Default,
        Sparkline,
        Stock,
    }

    public enum HtmlChartType
    {
        /// <summary>
        /// Member names are lowercase, so ToString on a value yields text such as bar or
        /// scatterLine.
        /// </summary>
        bar,
        column,
        line,
        pie,
        scatter,
        scatterLine,
        area,
        bubble,
        donut,
        candlestick,
        radarline,
        radararea,
        radarcolumn,
        funnel,
        polarline,
        polararea,
        polarscatter,
        boxplot
    }
}
