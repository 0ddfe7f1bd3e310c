namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Collections.Generic;
    using MapLocation = Telerik.Windows.Controls.Map.Location;

    /// <summary>
    /// A question to the route service: the way through the <see cref="Waypoints"/> in their order.
    /// </summary>
    public class BingRestRouteRequest : BingRestRequestBase
    {
        public BingRestRouteRequest()
        {
            this.Waypoints = new List<MapLocation>();
            this.Options = new BingRestRouteOptions();
        }

        public List<MapLocation> Waypoints { get; set; }

        public BingRestRouteOptions Options { get; set; }
    }
}
