using System;
using ArtOfTest.WebAii.Messaging.Http;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.Transports
{
    /// <summary>
    /// This is sent from the server to the profiler via a socket. Server and profiler may be on
    /// different machines, so it is necessary to convert the server time to the profiler window's
    /// local time for display.
    /// </summary>
    public class TestSpecificServerTime
    {
        public Guid TestHandle { get; set; }
        /// <summary>
        /// Time as the server sees it; the profiler converts it to its own local time before
        /// display.
        /// </summary>
        public DateTime ServerTime { get; set; }
    }
}
