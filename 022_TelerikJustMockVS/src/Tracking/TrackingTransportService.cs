using System;
using System.Net;
using System.Text;
using Microsoft.Win32;
using Telerik.JustMock.AddIn.VSIntegration;
using Telerik.JustMock.Analytics;
using Telerik.Telemetry;

namespace Telerik.JustMock.VS.Tracking
{
	/// <summary>
	/// Posts payloads as JSON to the endpoint named by TrackingEndpoint under the root key. Nothing
	/// is sent without the user's consent or without an endpoint.
	/// </summary>
	public class TrackingTransportService
	{
		public const string EndpointValueName = "TrackingEndpoint";
		private static readonly TrackingTransportService instance = new TrackingTransportService();

		public static TrackingTransportService Instance
		{
			get { return instance; }
		}

		public Uri Endpoint
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(RegistryHelper.RootKeyName))
				{
					Uri endpoint;
					var text = key == null ? null : key.GetValue(EndpointValueName) as string;
					return Uri.TryCreate(text, UriKind.Absolute, out endpoint) ? endpoint : null;
				}
			}
		}

		/// <summary>
		/// True when the endpoint took the payload; a failed post is dropped, tracking never fails
		/// the caller.
		/// </summary>
		public bool Send(Payload payload)
		{
			var endpoint = Endpoint;
			if (endpoint == null || !AnalyticsConfiguration.EnableAnalytics)
			{
				return false;
			}

			try
			{
				using (var client = new WebClient())
				{
					client.Headers[HttpRequestHeader.ContentType] = "application/json";
					client.UploadData(endpoint, "POST", Encoding.UTF8.GetBytes(payload.ToJson()));
				}
				return true;
			}
			catch (WebException)
			{
				return false;
			}
		}
	}
}
