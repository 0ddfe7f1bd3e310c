using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler
{
    /// <summary>
    /// List of PerformanceCounterObjects for selection by the end user.
    /// 
    /// NOTE: This class represents all values, which server can profile. It's intensional and implemented specifically
    /// for the PerformanceCounterProfiler and must not be misused. Other plugins must have different configuration options.
    /// </summary>
    [Serializable]
    [JsonArray]
    public class PerformanceCounterEnvironmentOptions : List<PerformanceCounterObjectInfo>, IEnvironmentalConfigurationOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCounterEnvironmentOptions"/> class.
        /// </summary>
        public PerformanceCounterEnvironmentOptions() { }
    }
}
