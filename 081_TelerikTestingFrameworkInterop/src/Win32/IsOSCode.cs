namespace Telerik.TestingFramework.Interop.Win32
{
	/// <summary>
	/// Values are passed to the Windows IsOS function, so each member must keep its exact numeric
	/// value; skipped numbers are set explicitly rather than left to auto-increment.
	/// </summary>
	public enum IsOSCode : uint
	{
		/// <summary>
		/// Checks whether the operating system is Windows.
		/// </summary>
		OS_WINDOWS,
		/// <summary>
		/// Checks whether the operating system is NT.
		/// </summary>
		OS_NT,
		/// <summary>
		/// Windows 95 or greater.
		/// </summary>
		OS_WIN95ORGREATER,
		/// <summary>
		/// Windows NT 4.0 or greater.
		/// </summary>
		OS_NT4ORGREATER,
		/// <summary>
		/// Windows 98 or greater.
		/// </summary>
		OS_WIN98ORGREATER = 5u,
		/// <summary>
		/// Windows 98 Gold.
		/// </summary>
		OS_WIN98_GOLD,
		/// <summary>
		/// Windows 2000 or greater.
		/// </summary>
		OS_WIN2000ORGREATER,
		/// <summary>
		/// Numbering continues from OS_WIN2000ORGREATER (7), so this is 8 and the following members
		/// run up to OS_TERMINALREMOTEADMIN at 14.
		/// </summary>
		OS_WIN2000PRO,
		OS_WIN2000SERVER,
		OS_WIN2000ADVSERVER,
		OS_WIN2000DATACENTER,
		OS_WIN2000TERMINAL,
		OS_EMBEDDED,
		OS_TERMINALCLIENT,
		OS_TERMINALREMOTEADMIN,
		/// <summary>
		/// The jump to 16 leaves 15 unused; members after this continue from 17.
		/// </summary>
		OS_WIN95_GOLD = 16u,
		/// <summary>
		/// ME (Windows Millennium Edition) or greater
		/// </summary>
		OS_MEORGREATER,
		/// <summary>
		/// Value 18, following OS_MEORGREATER at 17.
		/// </summary>
		OS_XPORGREATER,
		/// <summary>
		/// If this function returns TRUE, the operating system is a Home Edition, such as Windows XP Home Edition.
		/// </summary>
		OS_HOME,
		/// <summary>
		/// If this function returns TRUE, the operating system is a Professional edition, such as Windows XP Professional.
		/// </summary>
		OS_PROFESSIONAL,
		/// <summary>
		/// If this function returns TRUE, the operating system is Windows XP Datacenter, Windows Server 2003 Datacenter edition, and so on.
		/// If this function returns FALSE, the operating system is not the indicated product type, such as Windows 7 Home Edition.
		/// </summary>
		OS_DATACENTER,
		/// <summary>
		/// If this function returns TRUE, the operating system is Windows XP Enterprise, Windows Server 2003 Enterprise, or Windows Server 2008 Enterprise.
		/// </summary>
		OS_ADVSERVER,
		/// <summary>
		/// If this function returns TRUE, the operating system is Windows Server 2003, Windows Server 2008, or Windows Server 2003 R2.
		/// </summary>
		OS_SERVER,
		/// <summary>
		/// If this function returns TRUE, the current session is a Terminal Services session.
		/// </summary>
		OS_TERMINALSERVER,
		/// <summary>
		/// If this function returns TRUE, the operating system is a personal terminal server.
		/// </summary>
		OS_PERSONALTERMINALSERVER,
		/// <summary>
		/// Fast user switching is enabled.
		/// </summary>
		OS_FASTUSERSWITCHING,
		/// <summary>
		/// Members from here on continue the sequence after OS_FASTUSERSWITCHING with no gaps, so
		/// inserting a member would shift every later value.
		/// </summary>
		OS_WELCOMELOGONUI,
		OS_DOMAINMEMBER,
		OS_ANYSERVER,
		/// <summary>
		/// True when a 32-bit process runs on 64-bit Windows.
		/// </summary>
		OS_WOW6432,
		OS_WEBSERVER,
		OS_SMALLBUSINESSSERVER,
		OS_TABLETPC,
		OS_SERVERADMINUI,
		OS_MEDIACENTER,
		OS_APPLIANCE
	}
}
