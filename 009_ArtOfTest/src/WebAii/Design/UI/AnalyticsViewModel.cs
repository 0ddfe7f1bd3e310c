/*
 * Holds the analytics tracking setting for a settings page. It reads the current tracking flag
 * once, when the instance is created. The bound view edits a local copy, and the value is written
 * back to the analytics manager only when Persist runs.
 */
using System.Windows.Controls;
using Telerik.TestStudio.Analytics;

namespace ArtOfTest.WebAii.Design.UI
{
    public class AnalyticsViewModel : SettingsPersistableViewModelBase
    {
        /// <summary>
        /// Nullable flag, read when the instance is created. Changes made through IsTracking stay
        /// local until Persist is called.
        /// </summary>
        private bool? isTracking = AnalyticsManager.Instance.IsTrackingEnabled;


        public override string Heading
        {
            get { return "Analytics"; }
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override UserControl View
        {
            get { return new AnalyticsSettingsView(this); }
        }

        public bool? IsTracking
        {
            get { return isTracking; }
            set { isTracking = value; }
        }


        public override void Persist()
        {
            // The flag is assigned first, so PersistOptoutState saves the edited value rather than
            // the previous one.
            AnalyticsManager.Instance.IsTrackingEnabled = isTracking;
            AnalyticsManager.Instance.PersistOptoutState();
        }
    }
}
