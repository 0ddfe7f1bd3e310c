using System;
using System.Linq;
using ArtOfTest.Common;
using GoogleAnalytics;
using Microsoft.Win32;
using Telerik.TestStudio.Analytics.ApplicationData;
using Xunit;

namespace Telerik.TestStudio.Analytics.Tests
{
	public class AnalyticsManagerTests
	{
		private const string InstallerProperties = @"SOFTWARE\Telerik\TestStudio\InstallerProperties";

		private class AppData : IApplicationDataProvider
		{
			public IdeType IdeType => IdeType.TestStudio;
			public OrderType OrderType => OrderType.Trial;
			public Sku Sku => Sku.Ultimate;
			public string AppName => "Analytics tests";
			public string AppVersion => "1.2.3";
		}

		/// <summary>
		/// The stored opt-out keeps Start's hits from the receiver; once tracking is on, the hits
		/// arrive with the app, client and custom dimensions, and a burst is cut by the token bucket
		/// (60 tokens, a hit needs more than one left, one token back every two seconds).
		/// </summary>
		[Fact]
		public void HitsReachTheReceiverWithinTheRateLimitAndNoneWhileOptedOut()
		{
			var previousUrl = Environment.GetEnvironmentVariable(ServiceManager.ServiceUrlSetting);
			var previousEnabled = ReadInstallerProperty("AnalyticsEnabled");
			var previousSid = ReadInstallerProperty("DomainSid");
			using (var receiver = new HitReceiver())
			{
				try
				{
					Environment.SetEnvironmentVariable(ServiceManager.ServiceUrlSetting, receiver.Url);
					WriteInstallerProperty("AnalyticsEnabled", "False");
					WriteInstallerProperty("DomainSid", null);
					var manager = AnalyticsManager.Instance;

					manager.Start("WelcomeScreen", new AppData());
					manager.TrackEvent("Execution", "Opted", "Out", 1);

					Assert.Empty(receiver.WaitForQuiet());
					Assert.False(manager.IsTrackingEnabled);

					manager.IsTrackingEnabled = true;
					manager.TrackScreen("Project");
					for (var i = 0; i < 70; i++)
						manager.TrackEvent("Execution", "TestRun", "Run" + i, i);
					var hits = receiver.WaitForQuiet();
					manager.Stop();

					Assert.InRange(hits.Count, 59, 61);
					Assert.Equal("Project", hits.Single(h => h["t"] == "screenview")["cd"]);
					var labels = hits.Where(h => h["t"] == "event").Select(h => h["el"]).ToList();
					Assert.All(Enumerable.Range(0, 58), i => Assert.Contains("Run" + i, labels));
					Assert.DoesNotContain("Run69", labels);
					var clientId = RegistryConstants.AnalyticsDomainSid;
					Assert.True(Guid.TryParse(clientId, out _));
					Assert.All(hits, h =>
					{
						Assert.Equal("1", h["v"]);
						Assert.Equal(clientId, h["cid"]);
						Assert.Equal("Analytics tests", h["an"]);
						Assert.Equal("1.2.3", h["av"]);
						Assert.Equal("1", h["aip"]);
						Assert.Equal("Trial", h["cd1"]);
						Assert.Equal("TestStudio", h["cd2"]);
						Assert.Equal("Ultimate", h["cd3"]);
						Assert.False(string.IsNullOrEmpty(h["cd4"]));
					});
					var run3 = hits.Single(h => h.ContainsKey("el") && h["el"] == "Run3");
					Assert.Equal(new[] { "event", "Execution", "TestRun", "3" }, new[] { run3["t"], run3["ec"], run3["ea"], run3["ev"] });
				}
				finally
				{
					Environment.SetEnvironmentVariable(ServiceManager.ServiceUrlSetting, previousUrl);
					WriteInstallerProperty("AnalyticsEnabled", previousEnabled);
					WriteInstallerProperty("DomainSid", previousSid);
				}
			}
		}

		private static string ReadInstallerProperty(string name)
		{
			using (var key = Registry.LocalMachine.OpenSubKey(InstallerProperties))
				return key?.GetValue(name) as string;
		}

		private static void WriteInstallerProperty(string name, string value)
		{
			using (var key = Registry.LocalMachine.CreateSubKey(InstallerProperties))
			{
				if (value == null)
					key.DeleteValue(name, false);
				else
					key.SetValue(name, value);
			}
		}
	}
}
