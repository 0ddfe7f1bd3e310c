namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;
    using System.Linq;

    /// <summary>
    /// How a route is travelled and made short, the roads it keeps off, and what its answer includes.
    /// </summary>
    public class BingRestRouteOptions
    {
        public BingRestRouteOptions()
        {
            this.Mode = BingRestTravelMode.Driving;
            this.Optimization = BingRestRouteOptimization.Time;
            this.RouteAttributes = BingRestRouteAttributes.RoutePath;
        }

        public BingRestTravelMode Mode { get; set; }

        public BingRestRouteOptimization Optimization { get; set; }

        public RouteAvoidance RouteAvoidance { get; set; }

        public BingRestRouteAttributes RouteAttributes { get; set; }

        /// <summary>
        /// The chosen attributes as the service reads them: names separated by commas, such as "routePath,transitStops".
        /// </summary>
        public string GetRouteAttributesString()
        {
            var names = Enum.GetValues(typeof(BingRestRouteAttributes)).Cast<BingRestRouteAttributes>()
                .Where(a => a != BingRestRouteAttributes.None && (this.RouteAttributes & a) == a)
                .Select(a => char.ToLowerInvariant(a.ToString()[0]) + a.ToString().Substring(1));
            return string.Join(",", names);
        }
    }
}
