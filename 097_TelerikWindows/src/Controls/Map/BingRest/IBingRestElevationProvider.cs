namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// Finds the elevations of points and areas.
    /// </summary>
    public interface IBingRestElevationProvider
    {
        event EventHandler<BingRestElevationCompletedEventArgs> CalculateElevationCompleted;

        event EventHandler<BingRestCalculateElevationErrorEventArgs> CalculateElevationError;

        void CalculateElevationAsync(BingRestElevationRequest request);
    }
}
