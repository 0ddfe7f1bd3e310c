using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler
{
    /// <summary>
    /// A performance object (a counter category) sampled on a profiled server: its instances by
    /// instance name (dots written as "%2E").
    /// </summary>
    [Serializable]
    public class SampledPerformanceObject
    {
        private Dictionary<string, SampledPerformanceObjectInstance> _instances = new Dictionary<string, SampledPerformanceObjectInstance>();

        public string Name { get; set; }

        public Dictionary<string, SampledPerformanceObjectInstance> Instances
        {
            get { return _instances; }
            set { _instances = value; }
        }
    }

    /// <summary>
    /// An instance of a sampled performance object: its counters by counter name.
    /// </summary>
    [Serializable]
    public class SampledPerformanceObjectInstance
    {
        private Dictionary<string, SampledPerformanceCounter> _counters = new Dictionary<string, SampledPerformanceCounter>();

        public string Name { get; set; }

        public Dictionary<string, SampledPerformanceCounter> Counters
        {
            get { return _counters; }
            set { _counters = value; }
        }
    }

    /// <summary>
    /// A sampled performance counter of an object instance.
    /// </summary>
    [Serializable]
    public class SampledPerformanceCounter
    {
        public string Name { get; set; }
    }
}
