namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    using System.Collections.Generic;
    using System.Linq;
    using Telerik.TestStudio.Interfaces.Profiler;
    using System.Reflection;

    /// <summary>
    /// Registry of every discovered profiler plug-in, built once by the static constructor; all
    /// members read the same dictionary.
    /// </summary>
    internal static class ProfilerComponents
    {
        /// <summary>
        /// Keyed by the plug-in's full type name, so two plug-ins of the same concrete type make
        /// ToDictionary throw and the type initializer fails.
        /// </summary>
        private static readonly Dictionary<string, IProfilerComponent> s_profilerComponents = new Dictionary<string, IProfilerComponent>();

        static ProfilerComponents()
        {
            // attempt to find and instantiate all profiler components. These would be embedded in assemblies that implement the proper interfaces.
            s_profilerComponents = Utils.InstantiatePlugins<IProfilerComponent>(Utils.GetPluginsFolder()).ToDictionary(c => c.GetType().FullName, c => c);

            // These components will need to access to our serializer's KnownTypes attribute, to ensure that any types (e.g. KeyValuePairs)
            // which are loaded from implementations in other assemblies which we don't know about, can be serialized so the data will be able
            // to be passed out via WCF and communicated back to the client
            foreach (var asm in s_profilerComponents.Select(component => component.Value.GetType().Assembly).Distinct())
            {
                // Each distinct assembly is indexed once, even when it holds several components.
                ArtOfTest.Common.Design.Loader.IndexLoadedSerializationTypes(asm);
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            // Satellite resource lookups are declined so they fall back to default resources
            // instead of matching a loaded assembly.
            if (new AssemblyName(args.Name).Name.EndsWith(".resources"))
                return null;

            // Only an exact full-name match among already loaded assemblies is returned; anything
            // else yields null.
            return System.AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(asm => asm.FullName == args.Name);
        }

        /// <summary>
        /// All settings related to capturing data as needed, client-side.
        /// </summary>
        public static IEnumerable<IClientProfilerComponent> ClientProfilerComponents
        {
            get { return s_profilerComponents.Values.OfType<IClientProfilerComponent>(); }
        }

        /// <summary>
        /// All settings related to saving captured data, server-side.
        /// </summary>
        public static IEnumerable<IServerProfilerComponent> ServerProfilerComponents
        {
            get { return s_profilerComponents.Values.OfType<IServerProfilerComponent>(); }
        }

        public static IEnumerable<IProfilerComponent> AllProfilerComponents
        {
            get { return s_profilerComponents.Values; }
        }

        /// <summary>
        /// Expects the component's full type name, the same key the static constructor stored.
        /// </summary>
        public static bool TryGetComponentOfClassName(string className, out IProfilerComponent component)
        {
            return s_profilerComponents.TryGetValue(className, out component);
        }
    }
}
