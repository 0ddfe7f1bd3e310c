namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// Marks the view that shows how a profiler component's samples were configured, for its
    /// IProfilerSampleViewModel.
    /// </summary>
    public interface IProfilerSampleConfigurationView
    {
    }
}
