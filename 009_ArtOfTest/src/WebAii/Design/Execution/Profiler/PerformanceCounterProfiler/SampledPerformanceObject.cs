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
    /// A sampled performance counter of an object instance: its samples in the order taken.
    /// </summary>
    [Serializable]
    public class SampledPerformanceCounter
    {
        private List<PerformanceCounterSample> _samples = new List<PerformanceCounterSample>();

        public string Name { get; set; }

        public IList<PerformanceCounterSample> Samples
        {
            get { return _samples; }
            set { _samples = new List<PerformanceCounterSample>(value ?? new PerformanceCounterSample[0]); }
        }
    }

    /// <summary>
    /// One value of a sampled performance counter and the time it was taken.
    /// </summary>
    [Serializable]
    public class PerformanceCounterSample
    {
        public DateTime Timestamp { get; set; }

        public double Value { get; set; }
    }
}
