using System.Collections.Generic;
using EnvDTE80;
using Telerik.Telemetry;

namespace Telerik.JustMock.VS.Tracking
{
	public interface IOptionsTracker
	{
		void TrackOption(string optionName, string value);
	}

	/// <summary>
	/// Payloads of option changes: they carry the IDE version and the session id.
	/// </summary>
	public class OptionsPayloadFactory : JustMockPayloadFactory
	{
		public const string OptionChangedEventName = "OptionChanged";
		private readonly DTE2 dte;
		private readonly ISession session;

		public OptionsPayloadFactory(DTE2 dte, ISession session)
		{
			this.dte = dte;
			this.session = session;
		}

		public Payload CreateOptionPayload(string optionName, string value)
		{
			return CreatePayload(JustMockProductCode, JustMockProductName, OptionChangedEventName, new Dictionary<string, string>
			{
				{ "VisualStudioVersion", dte.Version },
				{ "SessionId", session.Id },
				{ "Option", optionName },
				{ "Value", value }
			});
		}
	}

	public class OptionsTracker : IOptionsTracker
	{
		private readonly OptionsPayloadFactory payloadFactory;
		private readonly TrackingTransportService transportService;

		public OptionsTracker(OptionsPayloadFactory payloadFactory, TrackingTransportService transportService)
		{
			this.payloadFactory = payloadFactory;
			this.transportService = transportService;
		}

		public void TrackOption(string optionName, string value)
		{
			transportService.Send(payloadFactory.CreateOptionPayload(optionName, value));
		}
	}
}
