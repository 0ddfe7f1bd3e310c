/*
 * Carries the settings a recorder is started with: a process id, window handles, a callback taking
 * an automation host and a string, the execution type, the mode and the browser type.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    public class RecorderParameters
    {
        public int ProcessId { get; set; }

        public IntPtr[] RecorderHandles { get; set; }

        public Action<IAutomationHost, string> Callback { get; set; }

        public ExecutionType ExecType { get; set; }

        public RecorderMode Mode { get; set; }

        public BrowserType BrowserType { get; set; }
    }
}
