using System.Collections.Generic;
using GoogleAnalytics;
using Xunit;

namespace Telerik.TestStudio.Analytics.Tests
{
	public class SimpleTrackerTests
	{
		private class RecordingServiceManager : IServiceManager
		{
			public readonly List<IDictionary<string, string>> Hits = new List<IDictionary<string, string>>();

			public void EnqueueHit(IDictionary<string, string> @params)
			{
				Hits.Add(@params);
			}
		}

		[Theory]
		[InlineData("", 100f, "client", false)]
		[InlineData("UA-1", 0f, "client", false)]
		[InlineData("UA-1", 100f, "client", true)]
		[InlineData("UA-1", 50f, null, true)]
		public void HitIsDroppedWithoutPropertyOrWhenSampledOut(string propertyId, float sampleRate, string clientId, bool sent)
		{
			var manager = new RecordingServiceManager();
			var tracker = new SimpleTracker(propertyId, manager) { SampleRate = sampleRate, ClientId = clientId };

			tracker.Send(HitBuilder.CreatePageView("Home").Build());

			Assert.Equal(sent ? 1 : 0, manager.Hits.Count);
		}

		[Fact]
		public void HitParametersOverrideStoredValuesAndOptionalFieldsAppearWhenSet()
		{
			var manager = new RecordingServiceManager();
			var tracker = new SimpleTracker("UA-1", manager) { ScreenResolution = new Dimensions(1920, 1080), ScreenColors = 24 };
			tracker.Set("dp", "Stored");
			tracker.Set("ul", "en-us");

			tracker.Send(HitBuilder.CreatePageView("Sent").SetCustomDimension(2, "Two").Build());

			var hit = manager.Hits[0];
			Assert.Equal("Sent", hit["dp"]);
			Assert.Equal("en-us", hit["ul"]);
			Assert.Equal("1920x1080", hit["sr"]);
			Assert.Equal("24-bits", hit["sd"]);
			Assert.Equal("Two", hit["cd2"]);
			Assert.False(hit.ContainsKey("aip"));
		}
	}
}
