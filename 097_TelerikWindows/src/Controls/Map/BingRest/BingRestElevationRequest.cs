namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Collections.Generic;
    using MapLocation = Telerik.Windows.Controls.Map.Location;

    /// <summary>
    /// A question to the elevation service: <see cref="Points"/> for the list, polyline and sea level requests (with
    /// <see cref="Samples"/> points along a polyline), <see cref="Bounds"/> split in <see cref="Rows"/> and
    /// <see cref="Columns"/> for the area request.
    /// </summary>
    public class BingRestElevationRequest
    {
        public BingRestElevationRequest()
        {
            this.Points = new List<MapLocation>();
        }

        public BingRestElevationRequestType ElevationType { get; set; }

        public List<MapLocation> Points { get; set; }

        public int Samples { get; set; }

        public Telerik.Windows.Controls.Map.LocationRect Bounds { get; set; }

        public int Rows { get; set; }

        public int Columns { get; set; }

        public ElevationHeightsType HeightsType { get; set; }

        /// <summary>
        /// Handed back with the answer.
        /// </summary>
        public object UserData { get; set; }
    }
}
