using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler
{
    /// <summary>
    /// Represents configuration settings for collecting performance counter statistics.
    /// </summary>
    [Serializable]
    [JsonArray]
    public class PerformanceCounterConfigurationSettings : Dictionary<string, SampledPerformanceObject>, IProfilerPluginConfigurationSettings
    {
        /// <summary>
        /// Creates a new instance of <see cref="PerformanceCounterConfigurationSettings"/> class
        /// by copying values from <paramref name="info"/> to it.
        /// </summary>
        /// <param name="info">Collection of values, which will be copied to the created object.</param>
        /// <param name="context">Ignored. Reserved for more detailed information</param>
        public PerformanceCounterConfigurationSettings(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Creates a new instance of <see cref="PerformanceCounterConfigurationSettings"/> class. 
        /// Copies all values from <paramref name="dictionary"/> to the created object.
        /// </summary>
        /// <param name="dictionary">Dictionary, which will be copied to the created object.</param>
        public PerformanceCounterConfigurationSettings(IDictionary<string, SampledPerformanceObject> dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="PerformanceCounterConfigurationSettings"/> class.
        /// </summary>
        public PerformanceCounterConfigurationSettings() { }

        /// <summary>
        /// Used to create copy of this object. Should return object with different memory address containing
        /// the same value (with <see cref="Object.Equals(object)"/> equal to original object).
        /// </summary>
        /// <returns><see cref="IProfilerPluginConfigurationSettings"/> Object equal to the original one.</returns>
        public IProfilerPluginConfigurationSettings Copy()
        {
            // The dictionary constructor copies the key and value pairs into a new dictionary, but
            // the SampledPerformanceObject values are the same objects in both.
            return new PerformanceCounterConfigurationSettings(this);
        }
    }
}
