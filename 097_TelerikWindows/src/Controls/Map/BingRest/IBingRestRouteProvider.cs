namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// Finds routes through waypoints.
    /// </summary>
    public interface IBingRestRouteProvider
    {
        event EventHandler<BingRestRoutingCompletedEventArgs> CalculateRouteCompleted;

        event EventHandler<BingRestCalculateRouteErrorEventArgs> CalculateRouteError;

        void CalculateRouteAsync(BingRestRouteRequest request);
    }
}
