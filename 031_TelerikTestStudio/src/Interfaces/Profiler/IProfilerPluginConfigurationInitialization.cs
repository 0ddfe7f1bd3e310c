namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// Marks the stored configuration handed to a client profiler component's Initialize; the
    /// component casts it to its own configuration type.
    /// </summary>
    public interface IProfilerPluginConfigurationInitialization
    {
    }
}
