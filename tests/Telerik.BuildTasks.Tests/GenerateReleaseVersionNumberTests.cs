using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    public class GenerateReleaseVersionNumberTests
    {
        private static GenerateReleaseVersionNumber Run(string quarter, string releaseDate, string frameworks, string technology)
        {
            var task = new GenerateReleaseVersionNumber
            {
                BuildEngine = new BuildEngine(),
                Quarter = quarter == null ? null : new TaskItem(quarter),
                ReleaseDate = new TaskItem(releaseDate),
                FrameworkVersion = frameworks == null ? null : new TaskItem(frameworks),
                Technology = technology == null ? null : new ITaskItem[] { new TaskItem(technology) }
            };
            Assert.True(task.Execute());
            return task;
        }

        [Fact]
        public void BuildsTheVersionAndReleaseNameOfAServicePack()
        {
            var task = Run("2011.2.1", "2011-06-05", "4.0,5.0", "WPF");

            Assert.Equal("2011.2.605.40", task.VersionString);
            Assert.Equal("Q2 2011 SP1", task.ProductVersionName);
            Assert.Equal("SP1", task.ServicePackString);
        }

        [Theory]
        [InlineData("2011 3", "2011-09-30", "4.0,5.0", "Silverlight", "2011.3.930.1050", "Q3 2011")]
        [InlineData("2011-3-0", "2012-01-15", null, null, "2011.3.1315.35", "Q3 2011")]
        [InlineData("2", "2013-04-02", "4.5", "sl", "2013.2.402.35", "Q2 2013")]
        [InlineData(null, "2013-12-24", "4.5,", "silverlight", "2013.3.1224.1020", null)]
        public void QuarterDateFrameworkAndTechnologyRules(string quarter, string date, string frameworks, string technology, string version, string name)
        {
            var task = Run(quarter, date, frameworks, technology);

            Assert.Equal(version, task.VersionString);
            Assert.Equal(name, task.ProductVersionName);
        }
    }
}
