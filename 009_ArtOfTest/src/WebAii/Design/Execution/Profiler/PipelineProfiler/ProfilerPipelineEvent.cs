using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PipelineProfiler
{
    /// <summary>
    /// One event of the execution pipeline that the pipeline profiler records (a step's begin and
    /// end, a browser action, the browser being ready, ...): its kind, when it happened and the step
    /// it belongs to. Public fields are its serialized shape.
    /// </summary>
    [Serializable]
    public class ProfilerPipelineEvent
    {
        public PipelineEventType _eventType;

        public DateTime _timestamp;

        public int _iStepNumber;

        public string _description;

        public int _hashCode;

        public bool _inError;

        /// <summary>
        /// The events by kind, in the order given; every kind has a list, empty when none came.
        /// </summary>
        public static Dictionary<PipelineEventType, List<ProfilerPipelineEvent>> GroupByType(IEnumerable<ProfilerPipelineEvent> events)
        {
            var groups = Enum.GetValues(typeof(PipelineEventType)).Cast<PipelineEventType>()
                .ToDictionary(type => type, type => new List<ProfilerPipelineEvent>());
            foreach (ProfilerPipelineEvent e in events)
            {
                groups[e._eventType].Add(e);
            }
            return groups;
        }
    }
}
