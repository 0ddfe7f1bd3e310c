/*
 * Describes a saved set of performance counters under a display name. Opt-in serialization writes
 * only Counters, DisplayName and Version to JSON, leaving SourcePath out, and ToString returns
 * DisplayName for display in lists.
 */
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PerformanceCounterTemplate : IPerformanceCounterTemplate
    {
        public PerformanceCounterTemplate()
        {
            // New templates start with a fixed version; when a template is loaded from JSON, a
            // Version in the data overwrites it.
            this.Version = new Version("2020.1.306.0");
        }

        [JsonProperty]
        public IEnumerable<IPerformanceCounterSelectedCounterViewModel> Counters { get; set; }
        [JsonProperty]
        public string DisplayName { get; set; }
        [JsonProperty]
        public Version Version { get; set; }

        public string SourcePath { get; set; }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
