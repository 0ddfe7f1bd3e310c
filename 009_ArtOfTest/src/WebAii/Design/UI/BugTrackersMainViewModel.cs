using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The bug tracking dialog's model (written from BugTrackingMain): a row for each loaded tracker, active when the
    /// configuration set names it. A tracker's connection is edited live in its own settings window; Save writes the
    /// configured trackers' settings and the active ones into the set, Cancel puts the set back as it came.
    /// </summary>
    public class BugTrackersMainViewModel
    {
        private readonly Dictionary<string, BugTrackerPersistableSettings> savedSettings;
        private readonly List<string> savedActiveProviders;
        private readonly string savedTitleMask;
        private readonly string savedDescriptionMask;
        private readonly bool savedAddAttachment;
        private readonly bool savedAutoSubmit;

        public BugTrackersMainViewModel(BugConfigurationSet bugConfigSet)
        {
            this.BugConfigSet = bugConfigSet;
            this.savedSettings = new Dictionary<string, BugTrackerPersistableSettings>(bugConfigSet.BugTrackerSettings ?? new Dictionary<string, BugTrackerPersistableSettings>());
            this.savedActiveProviders = new List<string>(bugConfigSet.BugActiveProviders ?? new List<string>());
            this.savedTitleMask = bugConfigSet.BugTitleMask;
            this.savedDescriptionMask = bugConfigSet.BugDescriptionMask;
            this.savedAddAttachment = bugConfigSet.BugAddAttachment;
            this.savedAutoSubmit = bugConfigSet.BugAutoSubmit;

            BugTrackersFactory.Current.Initialize();
            this.TrackersModels = new ObservableCollection<BugTrackerViewModel>(
                BugTrackersFactory.Current.LoadedProviders.Select(p => new BugTrackerViewModel(p, this.savedActiveProviders.Contains(p.Name))));
        }

        public BugConfigurationSet BugConfigSet { get; private set; }

        public ObservableCollection<BugTrackerViewModel> TrackersModels { get; private set; }

        /// <summary>
        /// Where a tracker's settings window is centred; none centres it on the screen.
        /// </summary>
        public Rectangle? PopupRect { get; set; }

        /// <summary>
        /// Opens the tracker's own connection settings; a tracker that ends up configured is made active.
        /// </summary>
        public void ConfigureSelectedProvider(BugTrackerViewModel tracker)
        {
            if (tracker == null)
            {
                return;
            }

            ArtOfTest.Common.Design.UI.ModalWindow.Show(new ConnectionSettingsContainer(tracker.Provider), null, 500, 450, null, null, this.PopupRect);
            if (tracker.Provider.IsConfigured)
            {
                tracker.IsActive = true;
            }

            this.UpdateTrackersModels();
        }

        /// <summary>
        /// The set's active trackers follow the rows' check boxes.
        /// </summary>
        public void UpdateTrackersModels()
        {
            this.BugConfigSet.BugActiveProviders = this.TrackersModels.Where(m => m.IsActive).Select(m => m.Name).ToList();
        }

        /// <summary>
        /// Writes the configured trackers' settings (the others keep what the set holds) and the active trackers into
        /// the set.
        /// </summary>
        public void ConfigBugConfigurationSet()
        {
            var settings = new Dictionary<string, BugTrackerPersistableSettings>(this.BugConfigSet.BugTrackerSettings ?? new Dictionary<string, BugTrackerPersistableSettings>());
            foreach (BugTrackerViewModel model in this.TrackersModels.Where(m => m.Provider.IsConfigured))
            {
                settings[model.Name] = model.Provider.GetPersistableSettings();
            }

            this.BugConfigSet.BugTrackerSettings = settings;
            this.UpdateTrackersModels();
        }

        /// <summary>
        /// Puts the set back as the dialog got it.
        /// </summary>
        public void ResetBugConfigurationSet()
        {
            this.BugConfigSet.BugTrackerSettings = new Dictionary<string, BugTrackerPersistableSettings>(this.savedSettings);
            this.BugConfigSet.BugActiveProviders = new List<string>(this.savedActiveProviders);
            this.BugConfigSet.BugTitleMask = this.savedTitleMask;
            this.BugConfigSet.BugDescriptionMask = this.savedDescriptionMask;
            this.BugConfigSet.BugAddAttachment = this.savedAddAttachment;
            this.BugConfigSet.BugAutoSubmit = this.savedAutoSubmit;
        }
    }
}
