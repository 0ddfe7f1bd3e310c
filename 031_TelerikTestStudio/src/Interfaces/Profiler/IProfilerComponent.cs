/*
 * Base contract for a profiler plugin: identity from ITestStudioPluginBase, a 16x16 icon, flags
 * for which views exist, hooks around each test step keyed by test handle, stopping and persisting
 * samples per test, and factories for sample and configuration views and their view models.
 */
using System;

using Telerik.TestStudio.Interfaces;

namespace Telerik.TestStudio.Interfaces.Profiler
{
    using System.Windows.Media;


    /// <summary>
    /// Telerik Test Studio Profiler Component (Plugin base).
    /// </summary>
    public interface IProfilerComponent : ITestStudioPluginBase
    {
        ImageSource Icon16x16 { get; }

        /// <summary>
        /// Does View exist?
        /// </summary>
        bool HasSampleView { get; }
        bool HasConfigurationView { get; }

        void BeforeExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode);
        void AfterExecuteStep(Guid testHandle, int iStepNumber, string stepDescription, int stepHashCode);
        void Stop(Guid testHandle);
        IProfilerPluginConfigurationSettings PersistSamples(Guid testHandle);

        /// <summary>
        /// Each view factory takes a view model of the type that the matching create method
        /// returns, so build the view model first.
        /// </summary>
        IProfilerSampleViewModel CreateSampleViewModel();
        IProfilerSampleView CreateSampleView(IProfilerSampleViewModel viewModel);
        IProfilerConfigurationViewModel CreateConfigurationViewModel();
        IProfilerConfigurationView CreateConfigurationView(IProfilerConfigurationViewModel viewModel);
        IEnvironmentalConfigurationOptions GetEnvironmentConfigurationOptions();
    }
}
