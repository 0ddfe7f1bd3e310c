/*
 * Holds the gauge key and class name, and the linear and radial gauge types.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class GaugeConstants
    {
        public const string GaugeKey = "RadGauge";
        public const string CssRadGauge = "k-gauge"; // Not a class.
    }

    public enum GaugeType
    {
        Linear,
        Radial
    }
}
