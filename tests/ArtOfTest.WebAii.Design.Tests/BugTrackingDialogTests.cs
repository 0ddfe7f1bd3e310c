using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The bug tracking dialog's model: the rows of the found trackers, Save and Cancel of the configuration set.
    /// </summary>
    [Collection("Bug trackers")]
    public class BugTrackingDialogTests
    {
        [Fact]
        public void Save_WritesTheConfiguredTrackersSettings_CancelPutsTheSetBack()
        {
            BugTrackersFactory factory = BugTrackersFactory.Current;
            var alphaSettings = new TestTrackerSettings { ServerName = "alpha.local" };
            var set = new BugConfigurationSet(null)
            {
                BugTrackerSettings = new Dictionary<string, BugTrackerPersistableSettings> { { "Alpha", alphaSettings } },
                BugActiveProviders = new List<string> { "Alpha" },
                BugTitleMask = "{0} failed"
            };
            // The trackers' settings are applied and taken off directly (not through the factory, which would reset
            // them: the factory's own test counts the resets).
            factory.Initialize();
            var alpha = factory.LoadedProviders.OfType<AlphaTestTracker>().Single();
            var beta = factory.LoadedProviders.OfType<BetaTestTracker>().Single();
            alpha.ApplyPersistableSettings(alphaSettings);
            try
            {
                var model = new BugTrackersMainViewModel(set);
                Assert.True(model.TrackersModels.Single(m => m.Name == "Alpha").IsActive);
                Assert.False(model.TrackersModels.Single(m => m.Name == "Beta").IsActive);

                // The beta tracker's connection is set up in its settings window, then Save.
                var betaSettings = new TestTrackerSettings { ServerName = "beta.local" };
                beta.ApplyPersistableSettings(betaSettings);
                Assert.Contains(beta, factory.ConnectedProviders);
                model.ConfigBugConfigurationSet();

                Assert.Same(alphaSettings, set.BugTrackerSettings["Alpha"]);
                Assert.Same(betaSettings, set.BugTrackerSettings["Beta"]);
                Assert.Equal(new[] { "Alpha" }, set.BugActiveProviders.Where(n => n == "Alpha" || n == "Beta"));

                set.BugTitleMask = "changed";
                model.ResetBugConfigurationSet();

                Assert.Equal(new[] { "Alpha" }, set.BugTrackerSettings.Keys);
                Assert.Equal(new[] { "Alpha" }, set.BugActiveProviders);
                Assert.Equal("{0} failed", set.BugTitleMask);
            }
            finally
            {
                alpha.ApplyPersistableSettings(null);
                beta.ApplyPersistableSettings(null);
            }
        }
    }
}
