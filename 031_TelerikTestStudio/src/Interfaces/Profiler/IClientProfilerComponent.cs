/*
 * Client-side profiler plugin that adds initialization from persisted configuration and a start
 * call taking an untyped execution context.
 */
using Telerik.TestStudio.Interfaces;

namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// The ClientProfilerComponent interface.
    /// </summary>
    public interface IClientProfilerComponent : IProfilerComponent
    {
        void Initialize(IProfilerPluginConfigurationInitialization persistedConfiguration);
        void Start(object executionContext);
    }
}
