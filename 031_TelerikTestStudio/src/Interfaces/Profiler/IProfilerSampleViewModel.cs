using System.Windows.Media;

namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// The IProfilerSampleViewModel interface.
    /// </summary>
    public interface IProfilerSampleViewModel
    {
        /// <summary>
        /// Links the view model back to the component that made it.
        /// </summary>
        IProfilerComponent SourceComponent { get; }

        /// <summary>
        /// One word description of your profiler
        /// </summary>
        string Title { get; }
        ImageSource Icon16x16 { get; }
        /// <summary>
        /// The part of the test currently shown, and used to filter queries.
        /// </summary>
        IPerformanceDataRange ViewingTimeRange { get; set; }
        /// <summary>
        /// Write only; the whole test span is pushed into the view model.
        /// </summary>
        IPerformanceDataRange TestTimeRange { set; }
    }
}
