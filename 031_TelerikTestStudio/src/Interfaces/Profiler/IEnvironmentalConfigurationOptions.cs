namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// Marks the options a profiler component reports about its environment (for example the
    /// performance counters a server can sample); each plugin defines its own shape and casts it
    /// back in PopulateOptionData.
    /// </summary>
    public interface IEnvironmentalConfigurationOptions
    {
    }
}
