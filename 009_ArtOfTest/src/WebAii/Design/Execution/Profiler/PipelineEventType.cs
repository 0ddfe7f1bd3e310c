using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// Defines the event type that will be sent to the profiler
    /// </summary>
    public enum PipelineEventType : long
    {
        /// <summary>
        /// Backed by long and given explicit values, so numbers stay stable when sent to the
        /// profiler; None is the default zero value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that made a call to a step begin
        /// </summary>
        StepBegin = 1,

        /// <summary>
        /// Indicates that made a call to a step end
        /// </summary>
        StepEnd = 2,

        /// <summary>
        /// Indicates that we're about to peform a browser action
        /// </summary>
        BrowserActionBegin = 3,

        /// <summary>
        /// Indicates that a browser action is complete
        /// </summary>
        BrowserActionEnd = 4,

        /// <summary>
        /// Indicates that a browser action made the browser to be ready
        /// </summary>
        BrowserIsReady = 5,

        /// <summary>
        /// Indicates that WaitForAllElements was done (ajax)
        /// </summary>
        WaitForAllElementsPerformed = 6,

        /// <summary>
        /// Indicates that a step attempt is starting...
        /// </summary>
        AttemptStepBegin = 7
    }
}
