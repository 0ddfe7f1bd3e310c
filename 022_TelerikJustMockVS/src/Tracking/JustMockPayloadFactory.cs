/*
 * Telemetry payload factory reporting its source type as "Extensions", alongside product name and
 * code constants.
 */
using Telerik.JustMock.AddIn.Dialogs;
using Telerik.Telemetry;

namespace Telerik.JustMock.VS.Tracking
{
	public class JustMockPayloadFactory : PayloadFactory
	{
		public const string JustMockProductName = "Just Mock";
		public const string JustMockProductCode = "JM";

		protected override string SourceType
		{
			get { return "Extensions"; }
		}
	}
}
