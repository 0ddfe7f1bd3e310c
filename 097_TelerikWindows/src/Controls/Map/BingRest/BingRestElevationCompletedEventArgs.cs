namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// The answer of an elevation request: elevations, or sea level offsets for a sea level request, with the user
    /// data of the request.
    /// </summary>
    public class BingRestElevationCompletedEventArgs : EventArgs
    {
        public BingRestElevationCompletedEventArgs(ElevationData[] elevations, SeaLevelData[] seaLevels, object userState)
        {
            this.Elevations = elevations;
            this.SeaLevels = seaLevels;
            this.UserState = userState;
        }

        public ElevationData[] Elevations { get; private set; }

        public SeaLevelData[] SeaLevels { get; private set; }

        public object UserState { get; private set; }
    }
}
