namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    using System;

    /// <summary>
    /// Finds places and addresses.
    /// </summary>
    public interface IBingRestSearchLocationProvider
    {
        event EventHandler<BingRestSearchLocationCompletedEventArgs> SearchLocationCompleted;

        event EventHandler<BingRestSearchLocationErrorEventArgs> SearchLocationError;

        void SearchLocationAsync(BingRestSearchLocationRequest request);
    }
}
