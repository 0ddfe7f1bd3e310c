namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// The route found, with the user data of its request.
    /// </summary>
    public class BingRestRoutingCompletedEventArgs : EventArgs
    {
        public BingRestRoutingCompletedEventArgs(Route route, object userState)
        {
            this.Route = route;
            this.UserState = userState;
        }

        public Route Route { get; private set; }

        public object UserState { get; private set; }
    }
}
