namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Represents a logger to capture memory utilizations based on snippets.
    /// </summary>
    public class SnippetMemoryCounter
    {
        /// <summary>
        /// The constructor, Start, Stop and End are empty, so no field changes and TotalMemory
        /// stays zero.
        /// </summary>
        private long totalMemory;
        private ILogger logger;
        private string snippetName;
        private bool isStartCalled;
        private long currentStartMemory;
        private bool hasBeenStarted;
        private int hitCounter;

        /// <summary>
        /// Exposes the long byte total as a double.
        /// </summary>
        public double TotalMemory
        {
            get
            {
                return this.totalMemory;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnippetMemoryCounter"/> class.
        /// </summary>
        /// <param name="snippetName">Name of the snippet.</param>
        public SnippetMemoryCounter(string snippetName)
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
    }
}
