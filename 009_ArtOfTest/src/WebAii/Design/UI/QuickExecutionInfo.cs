using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.CodeGeneration;

namespace ArtOfTest.WebAii.Design.UI
{
    
    /// <summary>
    /// Settings for a quick test run; being a struct, it is copied on assignment.
    /// </summary>
    public struct QuickExecutionInfo
    {
        public BrowserType Browser;
        public bool UseAnnotation;
        /// <summary>
        /// Delay used between steps during the run.
        /// </summary>
        public int ExecutionDelay;
        public string SilverlightApplicationPath;
    }
}
