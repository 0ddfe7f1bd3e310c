using System;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// The metadata a profiler results file keeps among its stored configurations: the file it was saved to and the
    /// time its steps took. Public fields are its serialized shape.
    /// </summary>
    [Serializable]
    public class ProfilerResultsMetadata : IResultFileStoredConfiguration
    {
        public string _strFilePath;

        public TimeSpan _totalTime = TimeSpan.Zero;
    }
}
