using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The performance results' step rows: the data size a run moved is compared with the benchmark step's, benchmark
    /// minus run, so a run that moved more data than the benchmark shows a negative difference.
    /// </summary>
    public class PerformanceStepDeltaTests
    {
        [Fact]
        public void DataSizeDelta_IsTheBenchmarksSizeLessTheRuns()
        {
            var step = new TestResultsPerformanceTestStepViewModel(null,
                new ProfilerTestStep { _ulDataSize = 101 },
                new ProfilerTestStep { _ulDataSize = 100 }, 1);

            Assert.Equal(-1L, step.DataSizeDelta);
        }
    }
}
