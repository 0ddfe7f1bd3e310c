/*
 * Holds the profiling figures gathered for one test step as plain public fields, marked
 * serializable so steps can be stored in a results file's step list.
 */
using System;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// Stores information about a profiled step.
    /// </summary>
    [Serializable]
    public class ProfilerTestStep
    {
        /// <summary>
        /// Total size of bytes
        /// </summary>
        public ulong _ulDataSize;
        public int _iHttpErrorCount;
        public string _strStepText = string.Empty;
        /// <summary>
        /// Times start at DateTime.MinValue and durations at TimeSpan.Zero until assigned.
        /// </summary>
        public DateTime _startTime = DateTime.MinValue;
        public DateTime _stopTime = DateTime.MinValue;
        public TimeSpan _serverTime = TimeSpan.Zero;
        public TimeSpan _networkTime = TimeSpan.Zero;
        public TimeSpan _clientTime = TimeSpan.Zero;
        public TimeSpan _totalTime = TimeSpan.Zero;
        public int _stepHashCode;
        public bool _inError;
        /// <summary>
        /// Nullable, so a step can have no number.
        /// </summary>
        public int? _iStepNumber;
    }
}
