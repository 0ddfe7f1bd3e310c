using System;
using System.IO;
using Xunit;

namespace Telerik.TestStudio.Analytics.Tests
{
	/// <summary>
	/// The metrics settings live in the local application data folder, which points at a temp
	/// folder before the map first loads them.
	/// </summary>
	public class MetricsMapTests : IClassFixture<MetricsMapTests.DataHome>
	{
		public sealed class DataHome : IDisposable
		{
			public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "metrics-" + Guid.NewGuid().ToString("N"));

			public DataHome()
			{
				Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path);
			}

			public void Dispose()
			{
				if (Directory.Exists(Path))
					Directory.Delete(Path, true);
			}
		}

		private readonly string dataHome;

		public MetricsMapTests(DataHome home)
		{
			dataHome = home.Path;
		}

		[Fact]
		public void OneTimeFeatureIsLoggedOnceByNameAndKeptAcrossSessions()
		{
			var name = "Feature" + Guid.NewGuid().ToString("N");

			Assert.True(MetricsMap.LogOneTimeFeatureUse(name, "First"));
			Assert.False(MetricsMap.LogOneTimeFeatureUse(name, "Other"));
			MetricsMap.SubmitGeneralSession();
			MetricsSettings.Load();

			Assert.StartsWith(dataHome, MetricsSettings.FilePath);
			Assert.Contains(name, MetricsSettings.Instance.OneTimeLog);
			Assert.False(MetricsMap.LogOneTimeFeatureUse(name, "First"));
		}

		[Theory]
		[InlineData(null, true)]
		[InlineData(25, true)]
		[InlineData(23, false)]
		public void ProjectIsDueWhenItsLastSubmitIsADayOld(int? hoursSinceSubmit, bool due)
		{
			var project = Guid.NewGuid();
			if (hoursSinceSubmit.HasValue)
				MetricsSettings.Instance.ProjectTimeStamps[project] = DateTime.UtcNow.AddHours(-hoursSinceSubmit.Value);

			Assert.Equal(due, MetricsMap.SelectProject(project));
		}

		[Fact]
		public void SubmittedProjectIsNotDueAgainAndTakesNoValues()
		{
			var project = Guid.NewGuid();
			Assert.True(MetricsMap.SelectProject(project));
			MetricsMap.IncrementProjectValue("ProjectMetrics.NumOfTests", 3);
			var before = MetricsSettings.Instance.ProjectTimeStamps[project];

			MetricsMap.SubmitProjectSession();

			Assert.True(MetricsSettings.Instance.ProjectTimeStamps[project] > before);
			Assert.False(MetricsMap.SelectProject(project));
		}

		[Theory]
		[InlineData(false, false)]
		[InlineData(true, true)]
		public void EveryLogAttemptCountsAndThePredicateDecidesTheStamp(bool stampPredicate, bool stamped)
		{
			var status = MetricsMap.GetFeatureStatus("Group" + Guid.NewGuid().ToString("N"));
			var seen = 0;

			MetricsMap.RegisterFeatureLogAttempt(status, s => { seen = s.NumberOfLogAttempts; return stampPredicate; });

			Assert.Equal(1, seen);
			Assert.Equal(1, status.NumberOfLogAttempts);
			Assert.Equal(stamped, status.TimeStamp != default(DateTime));
		}
	}
}
