namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// Marks a configuration that a profiler results file stores with its samples (keyed by the
    /// configuration's type); readers cast it back to the type they stored.
    /// </summary>
    public interface IResultFileStoredConfiguration
    {
    }
}
