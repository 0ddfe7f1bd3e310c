using System;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// The metadata a profiler results file keeps among its stored configurations: the file it was saved to and the
    /// time its steps took, the run it holds (its id, the test that owns it, its start and browser), the server whose
    /// traffic it keeps, whether the servers' samples are collected and the user's description of the run. Public fields are its serialized shape.
    /// </summary>
    [Serializable]
    public class ProfilerResultsMetadata : IResultFileStoredConfiguration
    {
        public string _strFilePath;

        public TimeSpan _totalTime = TimeSpan.Zero;

        public Guid _resultsId;

        public Guid _ownerTestId;

        public DateTime _startTime;

        public ArtOfTest.WebAii.Core.BrowserExecutionType _browserType;

        public string _strServer;

        public bool _bCollectProfilerSampleData = true;

        public string _strDescription;
    }
}
