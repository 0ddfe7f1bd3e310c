using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The saved bug-tracker settings applied to the trackers the designer found (what importing a user's bug-tracker
    /// settings into a project, or cancelling it, does).
    /// </summary>
    [Collection("Bug trackers")]
    public class BugTrackersConfigurationTests
    {
        [Fact]
        public void SavedSettings_GoToTheTrackerOfTheirName_FailuresToTheActiveOnes_AndResetClearsAll()
        {
            BugTrackersFactory factory = BugTrackersFactory.Current;
            factory.Initialize();
            var alpha = factory.LoadedProviders.OfType<AlphaTestTracker>().Single();
            var beta = factory.LoadedProviders.OfType<BetaTestTracker>().Single();
            var saved = new TestTrackerSettings { ServerName = "tracker.local" };

            factory.ConfigureBugTrackers(new Dictionary<string, BugTrackerPersistableSettings> { { "Alpha", saved } }, new List<string> { "Alpha" });

            Assert.Same(saved, alpha.Settings);
            Assert.Null(beta.Settings);
            Assert.Equal(1, beta.Resets);
            Assert.True(factory.ProviderCollection.Single(w => w.Name == "Alpha").ShouldSubmit);
            Assert.False(factory.ProviderCollection.Single(w => w.Name == "Beta").ShouldSubmit);

            factory.ResetProviders();

            Assert.Null(alpha.Settings);
            Assert.DoesNotContain(factory.ProviderCollection, w => (w.Name == "Alpha" || w.Name == "Beta") && w.ShouldSubmit);
        }
    }

    public class TestTrackerSettings : BugTrackerPersistableSettings
    {
        public override string ProjectName { get; set; }

        public override string ServerName { get; set; }

        public override void SaveTo(XmlStoreNode store)
        {
        }

        public override void LoadFrom(XmlStoreNode store)
        {
        }
    }

    public abstract class TestTrackerBase : IBugTracker
    {
        public abstract string Name { get; }

        public BugTrackerPersistableSettings Settings { get; private set; }

        public int Resets { get; private set; }

        public bool IsConfigured
        {
            get { return Settings != null; }
        }

        public IBugTrackerConnectionUI ConnectionUI
        {
            get { return null; }
        }

        public string ErrorMessage
        {
            get { return null; }
        }

        public string SubmitBug(IBug bug)
        {
            throw new NotSupportedException();
        }

        public BugTrackerPersistableSettings GetPersistableSettings()
        {
            return Settings;
        }

        public bool ApplyPersistableSettings(BugTrackerPersistableSettings settings)
        {
            Settings = settings;
            return true;
        }

        public void ResetSettings()
        {
            Settings = null;
            Resets++;
        }
    }

    public class AlphaTestTracker : TestTrackerBase
    {
        public override string Name
        {
            get { return "Alpha"; }
        }
    }

    public class BetaTestTracker : TestTrackerBase
    {
        public override string Name
        {
            get { return "Beta"; }
        }
    }
}
