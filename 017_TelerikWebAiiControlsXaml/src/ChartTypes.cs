/*
 * Lowercase chart kinds numbered 0 to 27 in declaration order; rangebar is 26 and
 * horizontalrangebar is 27, so inserting a member before them changes their underlying values.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum ChartTypes
    {
        line,
        pie,
        area,
        bar,
        bubble,
        candlestick,
        doughnut,
        horizontalbar,
        horizontalstackedbar,
        horizontalstackedbar100,
        range,
        spline,
        splinearea,
        splinerange,
        stackedarea,
        stackedarea100,
        stackedbar,
        stackedbar100,
        stackedline,
        stackedline100,
        stackedspline,
        stackedsplinearea,
        stackedsplinearea100,
        stick,
        stepline,
        steparea,
        rangebar,
        horizontalrangebar
    }
}
