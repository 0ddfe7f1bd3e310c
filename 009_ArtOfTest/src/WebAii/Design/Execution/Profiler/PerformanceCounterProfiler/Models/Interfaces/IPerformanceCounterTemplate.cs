/*
 * Describes a named, versioned set of selected performance counters, with the counters, name and
 * version marked for Json.NET.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels.Interfaces;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.Models.Interfaces
{
    public interface IPerformanceCounterTemplate
    {
        [JsonProperty]
        IEnumerable<IPerformanceCounterSelectedCounterViewModel> Counters { get; set; }

        [JsonProperty]
        string DisplayName { get; set; }

        [JsonProperty]
        Version Version { get; set; }

        /// <summary>
        /// Unlike the other three members, SourcePath carries no JsonProperty attribute.
        /// </summary>
        string SourcePath { get; set; }
    }
}
