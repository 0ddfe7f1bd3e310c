using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PipelineProfiler
{
    /// <summary>
    /// Represents configuration settings for tracing specific pipeline events.
    /// </summary>
    [Serializable]
    [JsonArray]
    public class PipelineConfigurationSettings : List<ProfilerPipelineEvent>, IProfilerPluginConfigurationSettings
    {
        /// <summary>
        /// Creates a new instance of <see cref="PipelineConfigurationSettings"/> class
        /// by copying events from given enumerable object to it.
        /// </summary>
        /// <param name="list">Collection of pipeline event, which will be copied to the created object.</param>
        public PipelineConfigurationSettings(IEnumerable<ProfilerPipelineEvent> list) : base(list) { }

        /// <summary>
        /// Creates a new instance of <see cref="PipelineConfigurationSettings"/> class.
        /// </summary>
        public PipelineConfigurationSettings() { }

        /// <summary>
        /// Used to create copy of this object. Should return object with different memory address containing
        /// the same value (with <see cref="Object.Equals(object)"/> equal to original object).
        /// </summary>
        /// <returns><see cref="IProfilerPluginConfigurationSettings"/> Object equal to the original one.</returns>
        public IProfilerPluginConfigurationSettings Copy()
        {
            // The list constructor copies the event references into a new list, so adding or
            // removing events on the copy leaves the original list unchanged.
            return new PipelineConfigurationSettings(this);
        }
    }
}
