namespace Telerik.Windows.Controls.Map
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A point on the earth: latitude and longitude in degrees.
    /// </summary>
    public struct Location
    {
        public static readonly Location Empty = new Location(double.NaN, double.NaN);

        public Location(double latitude, double longitude)
            : this()
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public static bool operator ==(Location location1, Location location2)
        {
            return location1.Equals(location2);
        }

        public static bool operator !=(Location location1, Location location2)
        {
            return !location1.Equals(location2);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Location))
            {
                return false;
            }

            Location other = (Location)obj;
            return other.Latitude.Equals(this.Latitude) && other.Longitude.Equals(this.Longitude);
        }

        public override int GetHashCode()
        {
            return this.Latitude.GetHashCode() ^ this.Longitude.GetHashCode();
        }

        /// <summary>
        /// "latitude,longitude" in the given format, as the web services take a point.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return this.Latitude.ToString(provider) + "," + this.Longitude.ToString(provider);
        }

        public override string ToString()
        {
            return this.ToString(CultureInfo.CurrentCulture);
        }
    }
}
