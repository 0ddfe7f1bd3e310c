/*
 * Options are stored through reflection: every property that has a public type, a getter, a setter
 * and a [Category] attribute is read and written by a delegate chosen by the value's runtime type,
 * keyed by the property name. Only bool has a loader and a saver, and both go through
 * RegistryHelper's per-process bool values. Load and Save block on LoadAsync and SaveAsync, which
 * do the work on the thread pool. JustMockSettingsModel sets four bool options in its constructor;
 * those values are what the loaders get as defaults, and each setter reports a real change to the
 * static OptionsTracker.
 */
namespace Telerik.JustMock.VS.Async.Settings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The self-referencing constraint lets CreateAsync build the concrete subclass with new T()
    /// and return it typed.
    /// </summary>
    public abstract class BaseSettingsModel<T> where T: BaseSettingsModel<T>, new()
    {

        /// <summary>
        /// The constructor sets the defaults first, and LoadAsync then overwrites them with stored
        /// values.
        /// </summary>
        public static async Task<T> CreateAsync()
        {
            T instance = new T();
            await instance.LoadAsync();

            return instance;
        }

        public virtual void Load()
        {
            // JoinableTaskFactory.Run blocks the caller until LoadAsync completes, without
            // deadlocking when it is called on the main thread.
            ThreadHelper.JoinableTaskFactory.Run(this.LoadAsync);
        }

        public virtual async Task LoadAsync()
        {
            await Task.Run(() =>
                {
                    // Any exception, including the NotSupportedException below, stops the loop and
                    // is swallowed. Properties after the failing one keep their current values,
                    // and the caller still sees success.
                    try
                    {
                        foreach (var property in this.GetOptionProperties())
                        {
                            // The current value is passed to the loader as the default. A null
                            // value makes GetType throw into the catch below.
                            object value = property.GetValue(this);
                            var propType = value.GetType();

                            // The runtime type of the value, not the declared property type, picks
                            // the loader.
                            if (!propLoaders.ContainsKey(propType))
                            {
                                throw new NotSupportedException(string.Format("Property loader for type {0} is not supported", propType));
                            }

                            var targetValue = propLoaders[propType].Invoke(property.Name, value);

                            // SetValue runs the property setter, so in JustMockSettingsModel a
                            // loaded value that differs from the current one also calls
                            // TrackOption.
                            property.SetValue(this, targetValue);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                );
        }

        public virtual void Save()
        {
            ThreadHelper.JoinableTaskFactory.Run(this.SaveAsync);
        }

        public virtual async Task SaveAsync()
        {
            await Task.Run(() =>
                {
                    // As in LoadAsync, the first failure ends the loop silently, and later
                    // properties are not saved.
                    try
                    {
                        foreach (var property in this.GetOptionProperties())
                        {
                            object value = property.GetValue(this);
                            Type propType = value.GetType();

                            if (!propSavers.ContainsKey(propType))
                            {
                                throw new NotSupportedException(string.Format("Property saver for type {0} is not supported", propType));
                            }

                            // The property name is the storage key, the same key LoadAsync reads,
                            // so renaming a property loses its stored value.
                            propSavers[propType].Invoke(property.Name, value);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                );
        }

        private IEnumerable<PropertyInfo> GetOptionProperties()
        {
            // GetProperties() without flags also returns public static properties; the static
            // OptionsTracker has no [Category], so it is left out. Type.IsPublic is false for
            // nested types, even nested public ones.
            return this.GetType().GetProperties().Where(p =>
                p.PropertyType.IsPublic
                && p.CanWrite
                && p.CanRead
                && p.CustomAttributes.Where(data => data.AttributeType == typeof(CategoryAttribute)).Any());
        }

        /// <summary>
        /// Keyed by exact runtime type. An option of any type but bool needs an entry here and in
        /// propSavers, or load and save stop at it.
        /// </summary>
        private static Dictionary<Type, Func<string, object, object>> propLoaders = new Dictionary<Type, Func<string, object, object>>
        {
            { 
                typeof(bool),
                (string name, object defaultValue) => 
                {
                    return AddIn.VSIntegration.RegistryHelper.GetPerProcessRegistryBoolValue(name, (bool)defaultValue);
                }
            }
        };

        private static Dictionary<Type, Action<string, object>> propSavers = new Dictionary<Type, Action<string, object>>
        {
            { 
                typeof(bool),
                (string name, object value) => 
                {
                    AddIn.VSIntegration.RegistryHelper.SetPerProcessRegistryBoolValue(name, (bool)value);
                }
            }
        };
    }

    public class JustMockSettingsModel : BaseSettingsModel<JustMockSettingsModel>
    {
        /// <summary>
        /// Static, so it is shared by every instance. While it is null, option changes are not
        /// reported.
        /// </summary>
        public static VS.Tracking.IOptionsTracker OptionsTracker { get; set; }

        /// <summary>
        /// These values apply until LoadAsync runs and are the defaults passed to the loaders.
        /// </summary>
        public JustMockSettingsModel()
        {
            this.asyncContextResolutionEnabled = true;
            this.automaticMockResetEnabled = true;
            this.dllImportInstrumenationEnabled = true;
            this.onDemandInstrumenationEnabled = false;
        }

        private bool asyncContextResolutionEnabled;

        [Category("Profiler Runtime Options")]
        [DisplayName("Asynchronous Test Context Resolution Enabled")]
        [Description("Controls the test context resolution in asynchronous test methods. " +
            "It is safe to be disabled when the test project contains only synchronous test methods.")]
        [Browsable(true)]
        public bool AsyncContextResolutionEnabled
        {
            get { return this.asyncContextResolutionEnabled; }
            set
            {
                // Reports only real changes; value.ToString() sends "True" or "False" under the
                // property's own name.
                if (this.asyncContextResolutionEnabled != value)
                {
                    this.asyncContextResolutionEnabled = value;

                    TrackOption("AsyncContextResolutionEnabled", value.ToString());
                }
            }
        }

        private bool automaticMockResetEnabled;

        [Category("Profiler Runtime Options")]
        [DisplayName("Automatic Mock Repository Cleanup Enabled")]
        [Description("Advanced (elevated) mocking requires cleanup depending on the lifetime of the mocks used. " +
            "If enabled, this reset will be performed automatically by the framework, " +
            "otherwise - requires manual cleanup inside the test code.")]
        [Browsable(true)]
        public bool AutomaticMockResetEnabled
        {
            get { return this.automaticMockResetEnabled; }
            set
            {
                if (this.automaticMockResetEnabled != value)
                {
                    this.automaticMockResetEnabled = value;

                    TrackOption("AutomaticMockResetEnabled", value.ToString());
                }
            }
        }

        private bool dllImportInstrumenationEnabled;

        [Category("Profiler Runtime Options")]
        [DisplayName("DllImport Methods Instrumentation Enabled")]
        [Description("Controls whether DllImport method calls will be intercepted or not. " +
            "Can be safely disabled if the test project does not target to test such methods.")]
        [Browsable(true)]
        public bool DllImportInstrumenationEnabled
        {
            get { return this.dllImportInstrumenationEnabled; }
            set
            {
                if (this.dllImportInstrumenationEnabled != value)
                {
                    this.dllImportInstrumenationEnabled = value;

                    TrackOption("DllImportInstrumenationEnabled", value.ToString());
                }
            }
        }

        private bool onDemandInstrumenationEnabled;

        [Category("Profiler Runtime Options")]
        [DisplayName("On Demand Instrumentation Enabled (Beta)")]
        [Description("Controls how the method calls will be intercepted. " +
            "If enabled, the interception goes through mocking API and applied just on the desired methods, " +
            "otherwise - performed for each method unconditionally. " +
            "This feature is still in Beta.")]
        [Browsable(true)]
        public bool OnDemandInstrumenationEnabled
        {
            get { return this.onDemandInstrumenationEnabled; }
            set
            {
                if (this.onDemandInstrumenationEnabled != value)
                {
                    this.onDemandInstrumenationEnabled = value;

                    TrackOption("OnDemandInstrumenationEnabled", value.ToString());
                }
            }
        }

        /// <summary>
        /// Exceptions from the tracker are swallowed, so tracking can never make an option setter
        /// fail.
        /// </summary>
        private void TrackOption(string optionName, string value)
        {
            if (OptionsTracker != null)
            {
                try
                {
                    OptionsTracker.TrackOption(optionName, value);
                }
                catch { }
            }
        }
    }
}
