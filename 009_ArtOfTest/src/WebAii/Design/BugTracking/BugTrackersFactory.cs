using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;

namespace ArtOfTest.WebAii.Design.BugTracking
{
    /// <summary>
    /// The bug trackers the designer knows: every IBugTracker implementation (a public class with a parameterless
    /// constructor) found in the assemblies loaded when Initialize first runs, each created once. The project's
    /// UserSettings apply their saved settings to them and mark which of them a failure is submitted to.
    /// </summary>
    public partial class BugTrackersFactory
    {
        private static readonly BugTrackersFactory current = new BugTrackersFactory();

        private readonly List<BugTrackerWrapper> providerCollection = new List<BugTrackerWrapper>();
        private bool initialized;

        public static BugTrackersFactory Current
        {
            get { return current; }
        }

        /// <summary>
        /// The trackers created by Initialize.
        /// </summary>
        public IList<IBugTracker> LoadedProviders
        {
            get { return providerCollection.Select(w => w.Provider).ToList(); }
        }

        /// <summary>
        /// The trackers whose connection is set up (IsConfigured), which a bug can be submitted to.
        /// </summary>
        public IList<IBugTracker> ConnectedProviders
        {
            get { return providerCollection.Select(w => w.Provider).Where(p => p.IsConfigured).ToList(); }
        }

        /// <summary>
        /// One wrapper a tracker, holding whether failures are submitted to it.
        /// </summary>
        public IList<BugTrackerWrapper> ProviderCollection
        {
            get { return providerCollection; }
        }

        /// <summary>
        /// Finds and creates the trackers; later calls do nothing.
        /// </summary>
        public void Initialize()
        {
            if (initialized)
            {
                return;
            }

            initialized = true;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (Type type in types.Where(IsTracker))
                {
                    providerCollection.Add(new BugTrackerWrapper((IBugTracker)Activator.CreateInstance(type)));
                }
            }
        }

        /// <summary>
        /// Applies saved settings to the trackers: each is reset, then given the settings saved under its name;
        /// failures are submitted to the trackers named in activeTrackers only.
        /// </summary>
        public void ConfigureBugTrackers(Dictionary<string, BugTrackerPersistableSettings> settings, List<string> activeTrackers)
        {
            Initialize();
            foreach (IBugTracker tracker in providerCollection.Select(w => w.Provider))
            {
                tracker.ResetSettings();
                if (settings != null && settings.ContainsKey(tracker.Name))
                {
                    tracker.ApplyPersistableSettings(settings[tracker.Name]);
                }
            }

            foreach (BugTrackerWrapper wrapper in providerCollection)
            {
                wrapper.ShouldSubmit = activeTrackers != null && activeTrackers.Contains(wrapper.Name);
            }
        }

        /// <summary>
        /// Clears every tracker's settings; failures are submitted to none of them.
        /// </summary>
        public void ResetProviders()
        {
            ConfigureBugTrackers(null, null);
        }

        private static bool IsTracker(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && type.IsPublic
                    && typeof(IBugTracker).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
            }
            catch (TypeLoadException)
            {
                // A type whose base or members need an assembly that is not here (a WPF type on Mono) is no tracker.
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A bug tracker with the choice whether failures are submitted to it.
    /// </summary>
    public class BugTrackerWrapper
    {
        public BugTrackerWrapper(IBugTracker provider)
        {
            Provider = provider;
        }

        public IBugTracker Provider { get; private set; }

        public string Name
        {
            get { return Provider.Name; }
        }

        public bool ShouldSubmit { get; set; }
    }
}
