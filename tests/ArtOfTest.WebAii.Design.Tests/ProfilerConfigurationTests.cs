using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The profiler configuration a test runs with when a run profiles (the command-line runner hands it to the engine).
    /// </summary>
    public class ProfilerConfigurationTests
    {
        [Fact]
        public void TestRunsWithItsSavedConfigurationElseTheDefaults()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            ProfilerMetadataConfigurationSet saved = new ProfilerMetadataConfigurationSet();
            saved.Metadata._bCollectProfilerSampleData = false;
            new FileHandler<ProfilerMetadataConfigurationSet>().SaveToDisk(file, saved);
            try
            {
                Test test = new Test("Load", "Load.tstest") { ProfilerConfigurationFilePath = file };
                Assert.False(test.LoadProfilerConfiguration().Metadata._bCollectProfilerSampleData);

                test.ProfilerConfigurationFilePath = file + ".missing";
                Assert.True(test.LoadProfilerConfiguration().Metadata._bCollectProfilerSampleData);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
