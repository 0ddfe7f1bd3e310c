/*
 * Bindable view model for a profiler's configuration: shows a title and icon, holds the settings
 * object, and PopulateOptionData fills it from environment options.
 */
using System.ComponentModel;
using System.Windows.Media;
namespace Telerik.TestStudio.Interfaces.Profiler
{
    public interface IProfilerConfigurationViewModel : INotifyPropertyChanged
    {
        IProfilerComponent SourceComponent { get; }

        string Title { get; }
        ImageSource Icon16x16 { get; }
        IProfilerPluginConfigurationSettings ConfigurationData { get; set; }

        void PopulateOptionData(IEnvironmentalConfigurationOptions configurationOptionsData);
    }
}
