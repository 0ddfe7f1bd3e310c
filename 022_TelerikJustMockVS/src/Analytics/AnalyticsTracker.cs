using System;
using System.Collections.Generic;
using Telerik.JustMock.VS.Tracking;

namespace Telerik.JustMock.Analytics
{
	/// <summary>
	/// Instance creates the default tracker, which is then reached through Current (null until
	/// created). A tracker sends its events only while IsEnabled.
	/// </summary>
	public class AnalyticsTracker
	{
		private static readonly AnalyticsTracker instance = new AnalyticsTracker(false, AnalyticsAccountType.JustMock);
		private readonly JustMockPayloadFactory payloadFactory = new JustMockPayloadFactory();

		private AnalyticsTracker(bool isEnabled, AnalyticsAccountType accountType)
		{
			this.IsEnabled = isEnabled;
			this.AccountType = accountType;
		}

		public static AnalyticsTracker Instance
		{
			get { return instance; }
		}

		public static AnalyticsTracker Current { get; private set; }

		public bool IsEnabled { get; set; }

		public AnalyticsAccountType AccountType { get; private set; }

		public void CreateDefaultTracker(bool isEnabled, AnalyticsAccountType accountType)
		{
			Current = new AnalyticsTracker(isEnabled, accountType);
		}

		public void TrackEvent(AnalyticsData data)
		{
			Track("Event", new Dictionary<string, string> { { "Id", data.Id } });
		}

		public void TrackStop()
		{
			Track("Stop", null);
		}

		public void TrackException(Exception exception)
		{
			Track("Exception", new Dictionary<string, string> { { "ExceptionType", exception.GetType().FullName }, { "Message", exception.Message } });
		}

		private void Track(string eventName, IDictionary<string, string> data)
		{
			if (!IsEnabled)
			{
				return;
			}

			var payload = payloadFactory.CreatePayload(JustMockPayloadFactory.JustMockProductCode, JustMockPayloadFactory.JustMockProductName, eventName, data);
			payload["Account"] = AccountType.ToString();
			TrackingTransportService.Instance.Send(payload);
		}
	}
}
