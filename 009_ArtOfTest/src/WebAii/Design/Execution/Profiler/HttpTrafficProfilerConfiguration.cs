using System;
using System.Linq;
using System.Runtime.Serialization;
using Telerik.TestStudio;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// Configuration for HTTP plugin. This is separate from the <see cref="HttpTrafficProfilerConfigurationViewModel"/> for serialization
    /// purposes
    /// </summary>
    [Serializable]
    [DataContract]
    public class HttpTrafficProfilerConfiguration : IProfilerPluginConfigurationInitialization
    {
        /// <summary>
        /// true is the profiler should ignore
        /// traffic which is not going to the host that serves the 
        /// application under test. 
        /// </summary>
        [DataMember]
        public bool _bExcludeTrafficFromExternalServers ;

        /// <summary>
        /// True if profiling to belong logged;
        /// </summary>
        [DataMember]
        public bool _bIsEnabled = true;
    }
}
