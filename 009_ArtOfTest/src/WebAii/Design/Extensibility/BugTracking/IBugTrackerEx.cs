using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// NOTE: for internal use only - not approved for distribution to public realm.
    /// Interface for WakeUp.exe to submit bugs to any bug tracker meeting this interface.
    /// </summary>
    internal interface IBugTrackerEx
    {
        /// <summary>
        /// Method returns true when successfully connected to bug tracker.
        /// </summary>
        /// <param name="settings">Returns name and required settings for connecting</param>
        /// <returns>True if connected</returns>
        bool Connect(Dictionary<string, object> settings);
    }
}
