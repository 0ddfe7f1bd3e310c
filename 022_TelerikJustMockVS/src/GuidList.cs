/*
 * Holds the package, command-set and debug-window identifiers as string constants, with parsed
 * Guid copies for the two command sets so callers needing a Guid value do not parse the strings
 * each time.
 */
using System;

namespace Telerik.JustMock.VS
{
	public static class GuidList
	{
		public const string guidTelerik_JustMock_VSPkgString = "0a72e70c-4c0c-4ef0-8212-59acf681f885";
		public const string guidTelerik_JustMock_VSCmdSetString = "57262370-9594-49f1-9119-36c4f9984206";
		public static readonly Guid guidTelerik_JustMock_VSCmdSet = new Guid(guidTelerik_JustMock_VSCmdSetString);
		public const string guidTelerik_CommonPackageCmdSetString = "e281d250-0488-419a-9b4c-59952015585f";
		public static readonly Guid guidTelerik_CommonPackageCmdSet = new Guid(guidTelerik_CommonPackageCmdSetString);
		public const string guidTelerik_JustMock_DebugWindowString = "1464bd7b-0a78-4199-951d-f78768b21fda";
	}
}
