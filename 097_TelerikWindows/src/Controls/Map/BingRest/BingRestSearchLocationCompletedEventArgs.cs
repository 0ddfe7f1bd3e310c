namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// The locations a search found, with the user data of its request.
    /// </summary>
    public class BingRestSearchLocationCompletedEventArgs : EventArgs
    {
        public BingRestSearchLocationCompletedEventArgs(Location[] locations, object userState)
        {
            this.Locations = locations;
            this.UserState = userState;
        }

        public Location[] Locations { get; private set; }

        public object UserState { get; private set; }
    }
}
