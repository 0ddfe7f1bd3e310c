using ArtOfTest.WebAii.Design.UI.Controls;
using Telerik.TestStudio.Analytics;

namespace ArtOfTest.WebAii.Design.Tracking
{
    /// <summary>
    /// The usage events the design UI reports through the analytics manager (Telerik.TestStudio.Analytics), which
    /// sends them only when the user allowed tracking.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Reports the browser chosen in the browser selection dialog, for recording or execution, and whether the
        /// choice is kept and the browser calibrated.
        /// </summary>
        internal static void TrackBrowserSelection(BrowserSelectionModel model)
        {
            if (model.SelectedBrowser == null)
            {
                return;
            }

            string category = model.CurrentMode == BrowserSelectionView.DialogModes.Recording ? "Recording" : "Execution";
            AnalyticsManager.Instance.TrackEvent(category, "BrowserSelection", model.SelectedBrowser.BrowserType.ToString(), 1);
            if (model.SaveBrowserOption)
            {
                AnalyticsManager.Instance.TrackEvent(category, "BrowserSelectionSaved", model.SelectedBrowser.BrowserType.ToString(), 1);
            }
            if (model.CalibrateBrowserOption)
            {
                AnalyticsManager.Instance.TrackEvent(category, "BrowserSelectionCalibrate", model.SelectedBrowser.BrowserType.ToString(), 1);
            }
        }

        /// <summary>
        /// Reports a browser chosen from a drop-down (the project tab's run drop-down): where, which drop-down and the
        /// browser.
        /// </summary>
        internal static void TrackBrowserSelection(string category, string action, string browser)
        {
            AnalyticsManager.Instance.TrackEvent(category, action, browser, 1);
        }
    }
}
