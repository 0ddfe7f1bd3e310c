using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EnvDTE80;
using Microsoft.Win32;
using Telerik.JustMock.AddIn.VSIntegration;
using Telerik.JustMock.Analytics;
using Telerik.JustMock.VS.Async.Settings;
using Telerik.JustMock.VS.Tracking;
using Telerik.Telemetry;
using Xunit;

namespace Telerik.JustMock.VS.Tests
{
	[Collection("Registry")]
	public class TrackingTests : RegistryTestBase
	{
		private static OptionsPayloadFactory Factory(ISession session)
		{
			return new OptionsPayloadFactory(Dte("17.0"), session);
		}

		[Fact]
		public void OptionPayloadCarriesSourceProductIdeSessionAndOption()
		{
			var session = new Session();
			session.Start();

			var payload = Factory(session).CreateOptionPayload("AutomaticMockResetEnabled", "False");

			Assert.Equal("Extensions", payload["SourceType"]);
			Assert.Equal(JustMockPayloadFactory.JustMockProductCode, payload["ProductCode"]);
			Assert.Equal(OptionsPayloadFactory.OptionChangedEventName, payload["Event"]);
			Assert.Equal("17.0", payload["VisualStudioVersion"]);
			Assert.Equal(session.Id, payload["SessionId"]);
			Assert.Equal("AutomaticMockResetEnabled", payload["Option"]);
			Assert.Equal("False", payload["Value"]);
		}

		[Fact]
		public void PayloadJsonEscapesQuotesBackslashesAndControlCharacters()
		{
			var payload = new Payload();
			payload["a"] = "x\"y\\z\n\u0001";
			payload["b"] = null;

			Assert.Equal("{\"a\":\"x\\\"y\\\\z\\n\\u0001\",\"b\":null}", payload.ToJson());
		}

		[Fact]
		public void ChangedOptionIsTrackedOnceAndAnUnchangedOneNot()
		{
			var tracked = new List<string>();
			JustMockSettingsModel.OptionsTracker = new RecordingTracker(tracked);
			try
			{
				var model = new JustMockSettingsModel();
				model.AutomaticMockResetEnabled = true;
				model.AutomaticMockResetEnabled = false;
				model.AutomaticMockResetEnabled = false;

				Assert.Equal(new[] { "AutomaticMockResetEnabled=False" }, tracked);
			}
			finally
			{
				JustMockSettingsModel.OptionsTracker = null;
			}
		}

		[Fact]
		public async Task OptionsPageValuesAreSavedPerProcessAndLoadedBack()
		{
			var model = new JustMockSettingsModel { OnDemandInstrumenationEnabled = true, AsyncContextResolutionEnabled = false };
			await model.SaveAsync();

			var loaded = await JustMockSettingsModel.CreateAsync();

			Assert.True(loaded.OnDemandInstrumenationEnabled);
			Assert.False(loaded.AsyncContextResolutionEnabled);
			Assert.Equal(1, InstanceValue("OnDemandInstrumenationEnabled"));
		}

		[Fact]
		public async Task NothingIsSentWithoutConsentAndAConsentedPayloadIsPostedAsJson()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/track/");
			listener.Start();
			try
			{
				using (var key = Registry.CurrentUser.CreateSubKey(RegistryHelper.RootKeyName))
					key.SetValue(TrackingTransportService.EndpointValueName, "http://127.0.0.1:" + port + "/track/");
				var payload = new Payload();
				payload["Event"] = "Test";

				Assert.False(TrackingTransportService.Instance.Send(payload));

				AnalyticsConfiguration.EnableAnalytics = true;
				var received = Task.Run(async () =>
				{
					var context = await listener.GetContextAsync();
					string body;
					using (var reader = new StreamReader(context.Request.InputStream))
						body = reader.ReadToEnd();
					context.Response.Close();
					return body;
				});
				bool sent = await Task.Run(() => TrackingTransportService.Instance.Send(payload));

				Assert.True(sent);
				Assert.Equal("{\"Event\":\"Test\"}", await received);
			}
			finally
			{
				listener.Close();
			}
		}

		[Fact]
		public void A_FrameworkIsReportedOncePerIntervalAndVersion()
		{
			string moniker = ".NETFramework,Version=v" + Guid.NewGuid().ToString("N");
			bool fileExisted = RemoveTrackedProductsFile(false);

			Assert.True(SelectedFrameworkTracker.TrackSelectedFrameworkVersion(moniker));
			Assert.False(SelectedFrameworkTracker.TrackSelectedFrameworkVersion(moniker));

			var stored = new ProductChecksRepository();
			var check = stored.GetChecks();
			Assert.Contains(check, c => c.RefType == moniker && c.Product == JustMockPayloadFactory.JustMockProductCode);
			foreach (var c in new List<PerProductCheck>(check))
				if (c.RefType == moniker) stored.RemoveCheck(c);
			stored.Flush();
			if (!fileExisted)
				RemoveTrackedProductsFile(true);
		}

		/// <summary>
		/// Whether one of the user's isolated stores holds the tracked products' file (the store is the library's,
		/// which the test can't open by the same call); with remove, the file goes, and the store with it when empty.
		/// </summary>
		private static bool RemoveTrackedProductsFile(bool remove)
		{
			string path = new TrackedProducts().StoragePath;
			bool found = false;
			IEnumerator stores = IsolatedStorageFile.GetEnumerator(IsolatedStorageScope.User);
			while (stores.MoveNext())
			{
				using (var store = (IsolatedStorageFile)stores.Current)
				{
					if (!store.FileExists(path))
						continue;
					found = true;
					if (!remove)
						continue;
					store.DeleteFile(path);
					if (store.GetFileNames("*").Length == 0 && store.GetDirectoryNames("*").Length == 0)
						store.Remove();
				}
			}

			return found;
		}

		private class RecordingTracker : IOptionsTracker
		{
			private readonly List<string> tracked;

			public RecordingTracker(List<string> tracked)
			{
				this.tracked = tracked;
			}

			public void TrackOption(string optionName, string value)
			{
				tracked.Add(optionName + "=" + value);
			}
		}
	}
}
