using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Messaging.Http;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.Transports
{
    /// <summary>
    /// What the server sends to the profiler via a socket. Gets handled in the profiler host.
    /// </summary>
    public class TestSpecificProfilerLoadConfiguration
    {
        /// <summary>
        /// Identifies which test run this message belongs to.
        /// </summary>
        public Guid TestHandle { get; set; }
        public ProfilerCommunicationConfigurationForLoad Configuration { get; set; }
    }

    /// <summary>
    /// Used for profiler communications.
    /// </summary>
    public class TestSpecificProfilerPluginConfiguration
    {
        public Guid TestHandle { get; set; }
        /// <summary>
        /// The guid is for which plugin the Settings refers to.
        /// </summary>
        public Dictionary<Guid, IProfilerPluginConfigurationSettings> Settings { get; set; }
    }

    /// <summary>
    /// Start options sent per test; IsPollingTest marks a polling test run.
    /// </summary>
    public class TestSpecificStartOptions
    {
        public Guid TestHandle { get; set; }
        public bool IsPollingTest { get; set; }
    }

    /// <summary>
    /// StepNumber and StepDescription label one step of the test named by TestHandle.
    /// </summary>
    public class TestSpecificStepDescription
    {
        public Guid TestHandle { get; set; }
        public int StepNumber { get; set; }
        public string StepDescription { get; set; }
    }
}
