using System;
using System.Collections.Generic;
using System.Windows.Media;
using ArtOfTest.WebAii.Design.Execution.Profiler.PipelineProfiler;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// The client-side profiler component of the execution pipeline: the execution engine reports
    /// each step's attempts and ends (AddEvent; an attempt that is retried is taken back with
    /// RemoveLastAttemptStepBegin), and the component keeps them, with their time, while it is
    /// started; PersistSamples hands them to the results file (keyed by this type).
    /// </summary>
    [Serializable]
    internal class PipelineProfilerComponent : IClientProfilerComponent
    {
        public static readonly Guid Id = new Guid("{5B0A5E2C-7D0B-4C4F-9F2E-3E1F6A8B9C41}");

        private static readonly object s_lock = new object();
        private static readonly List<ProfilerPipelineEvent> s_events = new List<ProfilerPipelineEvent>();
        private static bool s_isRecording;

        private bool _isEnabled;

        /// <summary>
        /// Records an event of the pipeline while a profiled run is going on.
        /// </summary>
        public static void AddEvent(PipelineEventType eventType, int hashCode, int stepNumber, string description)
        {
            lock (s_lock)
            {
                if (!s_isRecording)
                {
                    return;
                }

                s_events.Add(new ProfilerPipelineEvent
                {
                    _eventType = eventType,
                    _timestamp = DateTime.UtcNow,
                    _hashCode = hashCode,
                    _iStepNumber = stepNumber,
                    _description = description
                });
            }
        }

        /// <summary>
        /// Takes back the last attempt of a step (the step is tried again).
        /// </summary>
        public static void RemoveLastAttemptStepBegin()
        {
            lock (s_lock)
            {
                int index = s_events.FindLastIndex(e => e._eventType == PipelineEventType.AttemptStepBegin);
                if (index >= 0)
                {
                    s_events.RemoveAt(index);
                }
            }
        }

        Guid Telerik.TestStudio.Interfaces.ITestStudioPluginBase.Id
        {
            get { return Id; }
        }

        public string FriendlyName
        {
            get { return "Execution Pipeline"; }
        }

        public ImageSource Icon16x16
        {
            get { return null; }
        }

        public bool HasSampleView
        {
            get { return false; }
        }

        public bool HasConfigurationView
        {
            get { return false; }
        }

        public void Initialize(IProfilerPluginConfigurationInitialization persistedConfiguration)
        {
            _isEnabled = true;
        }

        public void Start(object executionContext)
        {
            if (!_isEnabled)
                return;

            lock (s_lock)
            {
                s_events.Clear();
                s_isRecording = true;
            }
        }

        public void BeforeExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode)
        {
            AddEvent(PipelineEventType.StepBegin, stepHashCode, iStepNumber, stepDescription);
        }

        public void AfterExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode)
        {
        }

        public void Stop(Guid testHandle)
        {
            lock (s_lock)
            {
                s_isRecording = false;
            }
        }

        public IProfilerPluginConfigurationSettings PersistSamples(Guid testHandle)
        {
            if (!_isEnabled)
                return null;

            lock (s_lock)
            {
                var samples = new PipelineConfigurationSettings(s_events);
                s_events.Clear();
                return samples;
            }
        }

        public IProfilerSampleViewModel CreateSampleViewModel()
        {
            throw new NotSupportedException();
        }

        public IProfilerSampleView CreateSampleView(IProfilerSampleViewModel viewModel)
        {
            throw new NotSupportedException();
        }

        public IProfilerConfigurationViewModel CreateConfigurationViewModel()
        {
            throw new NotSupportedException();
        }

        public IProfilerConfigurationView CreateConfigurationView(IProfilerConfigurationViewModel viewModel)
        {
            throw new NotSupportedException();
        }

        public IEnvironmentalConfigurationOptions GetEnvironmentConfigurationOptions()
        {
            return null;
        }
    }
}
