using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Analytics;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Usage events of the test lists reported through the analytics manager (Telerik.TestStudio.Analytics), which sends
    /// them only when the user allowed tracking (declared nowhere, written from the remote run dialog).
    /// </summary>
    internal static class AnalyticsTracking
    {
        /// <summary>
        /// Reports a test list sent to remote machines: its kind (static or dynamic) and how many tests it holds.
        /// </summary>
        internal static void TrackRemoteLists(TestList list)
        {
            AnalyticsManager.Instance.TrackEvent("Execution", "TestListRemote", list.IsDynamic ? "Dynamic" : "Static", list.Tests.Count);
        }
    }
}
