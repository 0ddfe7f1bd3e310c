/*
 * Server-side profiler plugin, initialized with a communication layer, test handle and persisted
 * settings, and started per test with a flag for polling tests.
 */
using System;

using Telerik.TestStudio.Interfaces;

namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// The ServerProfilerComponent interface.
    /// </summary>
    public interface IServerProfilerComponent : IProfilerComponent, ITestStudioPluginBase
    {
        void Initialize(IProfilerCommunicationLayer communicationLayer, Guid testHandle, IProfilerPluginConfigurationSettings persistedConfiguration);
        void Start(Guid testHandle, bool isPollingTest);
    }
}
