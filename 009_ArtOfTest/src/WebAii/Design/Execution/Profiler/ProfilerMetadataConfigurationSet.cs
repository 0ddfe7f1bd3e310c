using System;
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// The profiling configuration of a test's run, which the run hands to the profiler
    /// (ExecutionEngineCreateParams.ProfilerConfiguration) and a profiler results file keeps with its
    /// samples: the metadata of the results, the servers to collect samples from (by id) and the
    /// configuration of each client-side profiler component (by the component's id).
    /// </summary>
    [Serializable]
    public class ProfilerMetadataConfigurationSet : IResultFileStoredConfiguration
    {
        private ProfilerResultsMetadata _metadata = new ProfilerResultsMetadata();
        private Dictionary<Guid, ProfilerServerMetadata> _servers = new Dictionary<Guid, ProfilerServerMetadata>();
        private Dictionary<Guid, IProfilerPluginConfigurationInitialization> _clientPluginConfigurations =
            new Dictionary<Guid, IProfilerPluginConfigurationInitialization>();

        public ProfilerResultsMetadata Metadata
        {
            get { return _metadata; }
            set { _metadata = value ?? new ProfilerResultsMetadata(); }
        }

        public Dictionary<Guid, ProfilerServerMetadata> Servers
        {
            get { return _servers; }
        }

        public Dictionary<Guid, IProfilerPluginConfigurationInitialization> ClientPluginConfigurations
        {
            get { return _clientPluginConfigurations; }
        }
    }
}
