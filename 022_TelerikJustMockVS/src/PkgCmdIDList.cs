/*
 * Command identifiers. Each one is combined with the command set guid into a CommandID;
 * VSCommandsService registers the 0x300–0x312 group.
 */
namespace Telerik.JustMock.VS
{
	static class PkgCmdIDList
	{
        public const int WhyProfilerIsDisabled = 0x300;
		public const int EnableProfiler = 0x301;
        public const int DisableProfiler = 0x302;
        public const int ShowOptions = 0x303;
        public const int ShowDocumentation = 0x304;
        public const int ShowAbout = 0x305;
        public const int SuggestAFeature = 0x306;
        public const int ViewReleaseHistory = 0x307;
        public const int ReportIssue = 0x308;
        public const int ShowAnalytics = 0x309;
        public const int AddJustMockReferences = 0x310;
        public const int UpdateReferences = 0x311;
        public const int LicenseInformation = 0x312;

        /// <summary>
        /// This second group is not referenced by VSCommandsService.
        /// </summary>
        public const int ShowDebugWindow = 0x401;
        public const int EnableDebugWindow = 0x402;
        public const int DisableDebugWindow = 0x403;
        public const int Find = 0x404;
	};
}
