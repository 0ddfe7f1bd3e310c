namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System.Globalization;
    using MapLocation = Telerik.Windows.Controls.Map.Location;

    /// <summary>
    /// What the location and route questions share: the language and unit of the answer, and where the user is.
    /// </summary>
    public abstract class BingRestRequestBase
    {
        protected BingRestRequestBase()
        {
            this.CurrentLocation = MapLocation.Empty;
        }

        public CultureInfo Culture { get; set; }

        public DistanceUnit DistanceUnit { get; set; }

        /// <summary>
        /// Where the user is, to rank the answers by; <see cref="Telerik.Windows.Controls.Map.Location.Empty"/> when unknown.
        /// </summary>
        public MapLocation CurrentLocation { get; set; }

        public string CurrentIP { get; set; }

        /// <summary>
        /// Handed back with the answer.
        /// </summary>
        public object UserData { get; set; }
    }
}
