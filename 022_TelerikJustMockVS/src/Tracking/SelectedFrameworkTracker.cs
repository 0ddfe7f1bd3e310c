using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.TimeoutChecks;

namespace Telerik.JustMock.VS.Tracking
{
	/// <summary>
	/// Reports the target framework of projects that use the mocking library, each framework at
	/// most once per TrackingInterval for this version.
	/// </summary>
	public static class SelectedFrameworkTracker
	{
		public static readonly TimeSpan TrackingInterval = TimeSpan.FromDays(1);
		public const string ReferenceEventName = "SelectedFramework";

		/// <summary>
		/// Returns true when the framework was reported now, false when it was reported within the
		/// interval already.
		/// </summary>
		public static bool TrackSelectedFrameworkVersion(string frameworkMoniker)
		{
			string version = typeof(SelectedFrameworkTracker).Assembly.GetName().Version.ToString();
			var check = new PerProductCheck(JustMockPayloadFactory.JustMockProductCode, version, frameworkMoniker, DateTime.UtcNow);

			var repository = new ProductChecksRepository();
			var manager = new ChecksRepositoryManager<PerProductCheck>(repository, TrackingInterval);
			manager.InvalidateOldChecks();

			if (repository.GetChecks().Any(c => c.Equals(check)))
			{
				return false;
			}

			var payload = new JustMockPayloadFactory().CreatePayload(
				JustMockPayloadFactory.JustMockProductCode,
				JustMockPayloadFactory.JustMockProductName,
				ReferenceEventName,
				new Dictionary<string, string> { { "Version", version }, { "TargetFramework", frameworkMoniker } });
			TrackingTransportService.Instance.Send(payload);

			repository.AddCheck(check);
			repository.Flush();
			return true;
		}
	}
}
