namespace ArtOfTest.Common
{
    /// <summary>
    /// The state of an automation host (a browser, an application window) as it was captured when a step
    /// failed; execution errors keep it with their data. Disposing it lets go of what it holds in memory.
    /// </summary>
    public interface IAutomationHostState : System.IDisposable
    {
        /// <summary>
        /// Deletes the files the state was written to (its DOM and image).
        /// </summary>
        void RemoveDiskResources();
    }
}
