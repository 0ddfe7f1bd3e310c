namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// An area of the earth between two latitudes and two longitudes.
    /// </summary>
    public class LocationRect
    {
        public LocationRect(double north, double west, double south, double east)
        {
            this.North = north;
            this.West = west;
            this.South = south;
            this.East = east;
        }

        public double North { get; set; }

        public double West { get; set; }

        public double South { get; set; }

        public double East { get; set; }
    }
}
