using System;

namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Represents a logger to capture performance utilizations based on snippets.
    /// </summary>
    public class SnippetPerformanceCounter
    {
        /// <summary>
        /// The constructor and methods are empty, so no field changes and TotalMilliseconds stays
        /// zero.
        /// </summary>
        private double totalMilliseconds;
        private ILogger logger;
        private string snippetName;
        private bool isStartCalled;
        private DateTime currentStartTime;
        private bool hasBeenStarted;
        private int hitCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SnippetPerformanceCounter"/> class.
        /// </summary>
        /// <param name="snippetName">Name of the snippet.</param>
        public SnippetPerformanceCounter(string snippetName)
        {
        }

        /// <summary>
        /// Starts the snippet logger.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Stops the snippet logger.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Ends the current logging period.
        /// </summary>
        public void End()
        {
        }

        public double TotalMilliseconds
        {
            get
            {
                return this.totalMilliseconds;
            }
        }
    }
}
