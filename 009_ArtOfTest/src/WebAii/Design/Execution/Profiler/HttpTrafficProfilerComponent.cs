/*
 * Records HTTP traffic for a test run as a client-side profiler plugin. Initialize enables it,
 * Start begins HTTP profiling on the execution context's manager, Stop queues the events that
 * stopping returns, and PersistSamples filters, sorts and drains that queue into a settings
 * object. Stop relies on the context stored by Start, so Start must come first. The view factories
 * throw NotSupportedException, matching HasSampleView and HasConfigurationView returning false.
 */
namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Messaging.Http;
    using ArtOfTest.WebAii.Design.Execution.Profiler.HttpTrafficProfiler;
    using System.Runtime.Serialization;
    using Telerik.TestStudio.Interfaces.Profiler;
    using System.Linq;
    using Execution;
    using Telerik.TestingFramework.Extensions;

    [Serializable, DataContract]
    internal class HttpTrafficProfilerComponent : IClientProfilerComponent
    {
        /// <summary>
        /// Fixed plugin identity, also exposed through the explicit ITestStudioPluginBase.Id
        /// implementation.
        /// </summary>
        public static readonly Guid Id = new Guid("{03FB8652-6E10-4E85-94FE-277EF06CB9FE}");

        private ExecutionContext _executionContext;
        private bool _isEnabled;
        /// <summary>
        /// Events pile up across Stop calls until PersistSamples empties the queue.
        /// </summary>
        private readonly Queue<HttpTrafficEvent> _dataQueue = new Queue<HttpTrafficEvent>();

        private ImageSource _icon16X16;

        Guid Telerik.TestStudio.Interfaces.ITestStudioPluginBase.Id
        {
            get { return Id; }
        }

        public string FriendlyName
        {
            get { return "HTTP Traffic"; }
        }

        public ImageSource Icon16x16
        {
            get
            {
                // The icon is decoded from the pack URI on first access and cached for later
                // calls.
                if (_icon16X16 == null)
                {
                    var imgSrcConverter = new ImageSourceConverter();
                    _icon16X16 = (ImageSource)imgSrcConverter.ConvertFromString(@"pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/Performance/httpTraffic_16.png");
                }
                return _icon16X16;
            }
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
            // The persisted configuration is ignored; until this runs, Start and Stop do nothing
            // and PersistSamples returns null.
            _isEnabled = true;
        }

        public void Start(object executionContext)
        {
            if (!_isEnabled)
                return;

            // The argument must be an ExecutionContext; any other type leaves the field null and
            // the next line throws.
            _executionContext = executionContext as ExecutionContext;
            _executionContext.Manager.Http.StartProfiling();
        }

        public void BeforeExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode)
        {
        }

        public void AfterExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode)
        {
        }

        public void Stop(Guid testHandle)
        {
            if (!_isEnabled)
                return;

            _dataQueue.EnqueueRange(_executionContext.Manager.Http.StopProfiling());
        }

        public IProfilerPluginConfigurationSettings PersistSamples(Guid testHandle)
        {
            if (!_isEnabled)
                return null;

            var list = new List<HttpTrafficEvent>();
            foreach(var d in _dataQueue)
            {
                // Null entries are only logged and dropped, so they never reach the sorted list.
                if (d == null)
                {
                    TraceInfo.Performance.WriteLine("Null item exists in _dataQueue; potentially a multi-threading issue");
                }
                else if (!d._strRequest.Contains("Profiler") && d._serverDoneResponse > d._serverGotRequest)
                    list.Add(d);
            }
            // Ordering comes from HttpTrafficEvent's own default comparison.
            list.Sort();
            // Clearing after the copy leaves the next test's samples separate from this one's.
            _dataQueue.Clear();
            return new HttpTrafficProfilerConfigurationSettings(list);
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
