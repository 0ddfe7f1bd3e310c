namespace ArtOfTest.Common
{
    /// <summary>
    /// The state of an automation host (a browser, an application window) as it was captured when a step
    /// failed; execution errors keep it with their data.
    /// </summary>
    public interface IAutomationHostState
    {
    }
}
