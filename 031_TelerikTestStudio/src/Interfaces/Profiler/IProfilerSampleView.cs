namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// Marks the view a profiler component creates for its IProfilerSampleViewModel.
    /// </summary>
    public interface IProfilerSampleView
    {
    }
}
