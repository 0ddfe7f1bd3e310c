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
        [Theory]
        [InlineData(100UL, 101UL, "-1")]
        [InlineData(101UL, 100UL, "1")]
        public void DataSizeDelta_IsTheBenchmarksSizeLessTheRuns(ulong benchmarkSize, ulong runSize, string delta)
        {
            var step = new TestResultsPerformanceTestStepViewModel(null,
                new ProfilerTestStep { _ulDataSize = runSize },
                new ProfilerTestStep { _ulDataSize = benchmarkSize }, 1);

            Assert.Equal(delta, step.DataSizeDelta.ToString());
        }

        [Fact]
        public void DataSizeDelta_IsEmptyWithoutABenchmarkStep()
        {
            var step = new TestResultsPerformanceTestStepViewModel(null, new ProfilerTestStep { _ulDataSize = 100 }, null, 1);

            Assert.Null(step.DataSizeDelta);
        }
    }
}
