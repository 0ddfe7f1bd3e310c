using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// What the test explorer's container tells a quick run of the current test: the browser to run in, whether
    /// steps are annotated and the delay between them, and the address of a Silverlight application.
    /// </summary>
    public class QuickExecutionInfo
    {
        public BrowserType Browser { get; set; }

        public bool UseAnnotation { get; set; }

        /// <summary>
        /// The delay between steps (ms) while annotating.
        /// </summary>
        public int ExecutionDelay { get; set; }

        public string SilverlightApplicationPath { get; set; }
    }
}
