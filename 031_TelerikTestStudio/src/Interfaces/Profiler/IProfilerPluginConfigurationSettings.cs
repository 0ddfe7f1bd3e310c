/*
 * Profiler settings object that can produce a copy of itself.
 */
namespace Telerik.TestStudio.Interfaces.Profiler
{
    public interface IProfilerPluginConfigurationSettings
    {
        IProfilerPluginConfigurationSettings Copy();
    }
}
