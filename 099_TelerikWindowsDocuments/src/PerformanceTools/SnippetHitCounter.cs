namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Represents a logger to count the number of times a specific snippet is executed.
    /// </summary>
    public class SnippetHitCounter
    {
        /// <summary>
        /// The constructor and methods are empty, so these fields keep their default values and
        /// Call never raises the count.
        /// </summary>
        private ILogger logger;
        private string snippetName;
        private int totalHitCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SnippetHitCounter"/> class.
        /// </summary>
        /// <param name="snippetName">Name of the snippet.</param>
        public SnippetHitCounter(string snippetName)
        {
        }

        /// <summary>
        /// Increments the HitCounter of the amount of time called.
        /// </summary>
        public void Call()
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
