/*
 * Copies bug-tracker options out of a UserSettings object into a serializable set of plain
 * properties. The constructor does all of the work through FromUserSettings. The tracker settings
 * dictionary and the active-provider list are copied into new collections, so later adds or
 * removes on the settings' own collections do not show up here. ShowSubmitedProviders is never
 * filled from the settings.
 */
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.BugTracking
{
    /// <summary>
    /// Represents the configuration of bug trackers.
    /// </summary>
    [Serializable]
    public class BugConfigurationSet
    {
        public BugConfigurationSet(UserSettings settings)
        {
            FromUserSettings(settings);
        } 

        public Dictionary<string, BugTrackerPersistableSettings> BugTrackerSettings
        { get; set; }

        public string BugTitleMask { get; set; }

        public bool BugAddAttachment { get; set; }

        public bool BugAutoSubmit { get; set; }

        public string BugDescriptionMask { get; set; }

        public List<string> BugActiveProviders { get; set; }

        public bool ShowSubmitedProviders { get; set; }

        private void FromUserSettings(UserSettings settings)
        {
            // With null settings, every property keeps its default value, so BugTrackerSettings
            // and BugActiveProviders stay null rather than empty.
            if (settings == null) return;

            // The copy is shallow: the dictionary is new, but the BugTrackerPersistableSettings
            // values are the same objects the settings hold.
            BugTrackerSettings = new Dictionary<string,BugTrackerPersistableSettings>(settings.BugTrackerPersistableSettings);
            BugActiveProviders = new List<string>(settings.ActiveBugTrackers);
            BugAddAttachment = settings.BugAddAttachment;
            BugDescriptionMask = settings.FormattedBugDescriptionMask;
            BugTitleMask = settings.FormattedBugTitleMask;
            BugAutoSubmit = settings.BugAutoSubmit;
        }
    }
}
