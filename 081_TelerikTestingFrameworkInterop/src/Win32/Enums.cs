/*
 * Declares the numeric constants that the Win32 interop layer passes to and reads back from native
 * calls: service and service-manager access masks, service configuration and control codes,
 * window-event hook options, shell-link and file-operation flags, standard handle identifiers,
 * string-return kinds and shutdown reasons. Each enum has the native width (byte, int or uint) as
 * its underlying type, and an enum marshals as that type. The service and service-manager access
 * enums copy the standard access bits from StandardAccessRights by cast, so one value can carry
 * both kinds of rights. Several enums give one number more than one name, and several marked
 * [Flags] hold sequential codes rather than bits, so ToString and HasFlag can report a name other
 * than the one assigned.
 */
using System;

namespace Telerik.TestingFramework.Interop.Win32
{
	/// <summary>
	/// A sort id only has meaning together with a primary language: 0x01 is SORT_INVARIANT_MATH,
	/// SORT_JAPANESE_UNICODE, SORT_KOREAN_UNICODE or SORT_GERMAN_PHONE_BOOK depending on that
	/// language. Because values repeat, ToString on 0x00 or 0x01 returns just one of the matching
	/// names.
	/// </summary>
	public enum SortLanguageId : byte // LANGID
	{
		SORT_DEFAULT						= 0x00,
		SORT_INVARIANT_MATH					= 0x01,

		SORT_JAPANESE_XJIS					= 0x00,
		SORT_JAPANESE_UNICODE				= 0x01,
		SORT_JAPANESE_RADICALSTROKE			= 0x04,

		SORT_CHINESE_BIG5					= 0x00,
		SORT_CHINESE_PRCP					= 0x00,
		SORT_CHINESE_UNICODE				= 0x01,
		SORT_CHINESE_PRC					= 0x02,
		SORT_CHINESE_BOPOMOFO				= 0x03,
		SORT_CHINESE_RADICALSTROKE			= 0x04,

		SORT_KOREAN_KSC						= 0x00,
		SORT_KOREAN_UNICODE					= 0x01,

		SORT_GERMAN_PHONE_BOOK				= 0x01,

		SORT_HUNGARIAN_DEFAULT				= 0x00,
		SORT_HUNGARIAN_TECHNICAL			= 0x01,

		SORT_GEORGIAN_TRADITIONAL			= 0x00,
		SORT_GEORGIAN_MODERN				= 0x01,
	}

	/// <summary>
	/// The generic bits sit in the top nibble and the standard bits in 0x001F0000, so the two
	/// groups never overlap.
	/// </summary>
	[Flags]
	public enum StandardAccessRights : uint // ACCESS_MASK
	{
		DELETE							= 0x00010000, 
		READ_CONTROL					= 0x00020000, 
		SYNCHRONIZE						= 0x00100000, 
		WRITE_DAC						= 0x00040000, 
		WRITE_OWNER						= 0x00080000,    
		/// <summary>
		/// Equals DELETE | READ_CONTROL | WRITE_DAC | WRITE_OWNER | SYNCHRONIZE: 0x10000 + 0x20000
		/// + 0x40000 + 0x80000 + 0x100000 = 0x1F0000.
		/// </summary>
		STANDARD_RIGHTS_ALL				= 0x001F0000,    
		/// <summary>
		/// The EXECUTE, READ and WRITE standard rights all equal READ_CONTROL, so these four names
		/// share 0x20000.
		/// </summary>
		STANDARD_RIGHTS_EXECUTE			= 0x00020000, 
		STANDARD_RIGHTS_READ			= 0x00020000, 
		/// <summary>
		/// Is STANDARD_RIGHTS_ALL without SYNCHRONIZE: 0x1F0000 - 0x100000 = 0xF0000.
		/// </summary>
		STANDARD_RIGHTS_REQUIRED		= 0x000F0000, 
		STANDARD_RIGHTS_WRITE			= 0x00020000, 
		GENERIC_ALL						= 0x10000000, 
		GENERIC_EXECUTE					= 0x20000000, 
		GENERIC_WRITE					= 0x40000000, 
		GENERIC_READ					= 0x80000000, 
	}

	[Flags]
	public enum ServiceAccessRights : uint
	{
		SERVICE_QUERY_CONFIG			= 0x00000001,
		SERVICE_CHANGE_CONFIG			= 0x00000002,
		SERVICE_QUERY_STATUS			= 0x00000004,
		SERVICE_ENUMERATE_DEPENDENTS	= 0x00000008,
		SERVICE_START					= 0x00000010,
		SERVICE_STOP					= 0x00000020,
		SERVICE_PAUSE_CONTINUE			= 0x00000040,
		SERVICE_INTERROGATE				= 0x00000080,
		SERVICE_USER_DEFINED_CONTROL	= 0x00000100,
		/// <summary>
		/// Is STANDARD_RIGHTS_REQUIRED | 0x1FF, where 0x1FF is the nine service-specific bits above
		/// ORed together (0x1 through 0x100).
		/// </summary>
		SERVICE_ALL_ACCESS				= 0x000F01FF,

		/// <summary>
		/// The standard and generic rights are copied by cast from StandardAccessRights, so a value
		/// such as SERVICE_START | DELETE needs no cast at the call site.
		/// </summary>
		DELETE							= (uint)StandardAccessRights.DELETE,
		READ_CONTROL					= (uint)StandardAccessRights.READ_CONTROL,
		SYNCHRONIZE						= (uint)StandardAccessRights.SYNCHRONIZE,
		WRITE_DAC						= (uint)StandardAccessRights.WRITE_DAC,
		WRITE_OWNER						= (uint)StandardAccessRights.WRITE_OWNER,

		STANDARD_RIGHTS_ALL				= (uint)StandardAccessRights.STANDARD_RIGHTS_ALL,
		STANDARD_RIGHTS_EXECUTE			= (uint)StandardAccessRights.STANDARD_RIGHTS_EXECUTE,
		STANDARD_RIGHTS_READ			= (uint)StandardAccessRights.STANDARD_RIGHTS_READ,
		STANDARD_RIGHTS_REQUIRED		= (uint)StandardAccessRights.STANDARD_RIGHTS_REQUIRED,
		STANDARD_RIGHTS_WRITE			= (uint)StandardAccessRights.STANDARD_RIGHTS_WRITE,
		
		GENERIC_ALL						= (uint)StandardAccessRights.GENERIC_ALL,
		GENERIC_EXECUTE					= (uint)StandardAccessRights.GENERIC_EXECUTE,
		GENERIC_WRITE					= (uint)StandardAccessRights.GENERIC_WRITE,
		GENERIC_READ					= (uint)StandardAccessRights.GENERIC_READ,
	}

	/// <summary>
	/// Values run contiguously from 1 to 9 and are not flags, so a call takes exactly one level.
	/// </summary>
	public enum ServiceConfigInfoLevel : uint
	{
		SERVICE_CONFIG_DESCRIPTION			= 0x00000001,
		SERVICE_CONFIG_FAILURE_ACTIONS		= 0x00000002,
		SERVICE_CONFIG_DELAYED_AUTO_START_INFO = 0x00000003,
		SERVICE_CONFIG_FAILURE_ACTIONS_FLAG = 0x00000004,
		SERVICE_CONFIG_SERVICE_SID_INFO	= 0x00000005,
		SERVICE_CONFIG_REQUIRED_PRIVILEGES_INFO = 0x00000006,
		SERVICE_CONFIG_PRESHUTDOWN_INFO		= 0x00000007,
		SERVICE_CONFIG_TRIGGER_INFO			= 0x00000008,
		SERVICE_CONFIG_PREFERRED_NODE		= 0x00000009
	}

	public enum ServiceControlCode : uint
	{
		SERVICE_CONTROL_STOP					= 0x00000001,
		SERVICE_CONTROL_PAUSE					= 0x00000002,
		SERVICE_CONTROL_CONTINUE				= 0x00000003,
		SERVICE_CONTROL_INTERROGATE				= 0x00000004,
		SERVICE_CONTROL_SHUTDOWN				= 0x00000005,
		SERVICE_CONTROL_PARAMCHANGE				= 0x00000006,
		SERVICE_CONTROL_NETBINDADD				= 0x00000007,
		SERVICE_CONTROL_NETBINDREMOVE			= 0x00000008,
		SERVICE_CONTROL_NETBINDENABLE			= 0x00000009,
		SERVICE_CONTROL_NETBINDDISABLE			= 0x0000000A,
		SERVICE_CONTROL_DEVICEEVENT				= 0x0000000B,
		SERVICE_CONTROL_HARDWAREPROFILECHANGE	= 0x0000000C,
		SERVICE_CONTROL_POWEREVENT				= 0x0000000D,
		SERVICE_CONTROL_SESSIONCHANGE			= 0x0000000E,
		SERVICE_CONTROL_PRESHUTDOWN				= 0x0000000F,
		SERVICE_CONTROL_TIMECHANGE				= 0x00000010,
		/// <summary>
		/// Codes are contiguous from 0x01 to 0x10, and this one jumps to 0x20, so a cast from any
		/// value between 0x11 and 0x1F gives an unnamed member.
		/// </summary>
		SERVICE_CONTROL_TRIGGEREVENT			= 0x00000020
	}

	/// <summary>
	/// Despite [Flags], these are sequential codes, not bits: HasFlag(SERVICE_ERROR_NORMAL) is true
	/// for SERVICE_ERROR_CRITICAL because 3 &amp; 1 == 1.
	/// </summary>
	[Flags]
	public enum ServiceErrorControl : uint
	{
		SERVICE_ERROR_IGNORE			= 0x00000000,
		SERVICE_ERROR_NORMAL			= 0x00000001,
		SERVICE_ERROR_SEVERE			= 0x00000002,
		SERVICE_ERROR_CRITICAL			= 0x00000003
	}

	[Flags]
	public enum ServiceFlags : uint
	{
		SERVICE_RUNS_IN_SYSTEM_PROCESS	= 0x00000001,
	}

	[Flags]
	public enum ServiceManagerAccessRights : uint
	{
		SC_MANAGER_CONNECT				= 0x00001,
		SC_MANAGER_CREATE_SERVICE		= 0x00002,
		SC_MANAGER_ENUMERATE_SERVICE	= 0x00004,
		SC_MANAGER_LOCK					= 0x00008,
		SC_MANAGER_QUERY_LOCK_STATUS	= 0x00010,
		SC_MANAGER_MODIFY_BOOT_CONFIG	= 0x00020,
		SC_MANAGER_ALL_ACCESS			= 0xF003F,

		DELETE							= (uint)StandardAccessRights.DELETE,
		READ_CONTROL					= (uint)StandardAccessRights.READ_CONTROL,
		SYNCHRONIZE						= (uint)StandardAccessRights.SYNCHRONIZE,
		WRITE_DAC						= (uint)StandardAccessRights.WRITE_DAC,
		WRITE_OWNER						= (uint)StandardAccessRights.WRITE_OWNER,

		STANDARD_RIGHTS_ALL				= (uint)StandardAccessRights.STANDARD_RIGHTS_ALL,
		STANDARD_RIGHTS_EXECUTE			= (uint)StandardAccessRights.STANDARD_RIGHTS_EXECUTE,
		STANDARD_RIGHTS_READ			= (uint)StandardAccessRights.STANDARD_RIGHTS_READ,
		STANDARD_RIGHTS_REQUIRED		= (uint)StandardAccessRights.STANDARD_RIGHTS_REQUIRED,
		STANDARD_RIGHTS_WRITE			= (uint)StandardAccessRights.STANDARD_RIGHTS_WRITE,

		GENERIC_ALL						= (uint)StandardAccessRights.GENERIC_ALL,
		GENERIC_EXECUTE					= (uint)StandardAccessRights.GENERIC_EXECUTE,
		GENERIC_WRITE					= (uint)StandardAccessRights.GENERIC_WRITE,
		GENERIC_READ					= (uint)StandardAccessRights.GENERIC_READ,
	}

	/// <summary>
	/// Also sequential codes under [Flags]: SERVICE_SYSTEM_START | SERVICE_AUTO_START yields 3,
	/// which is SERVICE_DEMAND_START.
	/// </summary>
	[Flags]
	public enum ServiceStartType : uint
	{
		SERVICE_BOOT_START				= 0x00000000,
		SERVICE_SYSTEM_START			= 0x00000001,
		SERVICE_AUTO_START				= 0x00000002,
		SERVICE_DEMAND_START			= 0x00000003,
		SERVICE_DISABLED				= 0x00000004
	}

	/// <summary>
	/// WINEVENT_OUTOFCONTEXT is 0, so it is what remains when no other option is ORed in. C# allows
	/// | on this enum even without [Flags], for example WINEVENT_OUTOFCONTEXT |
	/// WINEVENT_SKIPOWNPROCESS gives 2.
	/// </summary>
	public enum SetWinEventHookFlags : uint
	{
		WINEVENT_OUTOFCONTEXT				= 0,
		WINEVENT_SKIPOWNTHREAD				= 1,
		WINEVENT_SKIPOWNPROCESS				= 2,
		WINEVENT_INCONTEXT					= 4
	}

	[Flags]
	public enum SLGP_FLAGS : uint
	{
		SLGP_SHORTPATH						= 1u,
		SLGP_UNCPRIORITY					= 2u,
		SLGP_RAWPATH						= 4u,
		SLGP_RELATIVEPRIORITY				= 8u
	}

	/// <summary>
	/// The operation codes are sequential despite [Flags]: FO_MOVE | FO_COPY gives 3, which is
	/// FO_DELETE.
	/// </summary>
	[Flags]
	public enum ShellFileOperationCode : uint
	{
		FO_MOVE	= 1u,
		FO_COPY = 2u,
		FO_DELETE = 3u,
		FO_RENAME = 4u
	}

	[Flags]
	public enum SLR_FLAGS : uint
	{
		SLR_NO_UI									= 0x00000001,
		SLR_ANY_MATCH								= 0x00000002,
		SLR_UPDATE									= 0x00000004,
		SLR_NOUPDATE								= 0x00000008,
		SLR_NOSEARCH								= 0x00000010,
		SLR_NOTRACK									= 0x00000020,
		SLR_NOLINKINFO								= 0x00000040,
		SLR_INVOKE_MSI								= 0x00000080,
		/// <summary>
		/// 0x101 includes the 0x001 bit, so HasFlag(SLR_NO_UI) is also true whenever this value is
		/// set.
		/// </summary>
		SLR_NO_UI_WITH_MSG_PUMP						= 0x00000101,
		SLR_OFFER_DELETE_WITHOUT_FILE				= 0x00000200,
		SLR_KNOWNFOLDER								= 0x00000400,
		SLR_MACHINE_IN_LOCAL_TARGET					= 0x00000800,
		SLR_UPDATE_MACHINE_AND_SID					= 0x00001000,
	}

	public enum STREAM_INFO_LEVELS : int
	{
		FindStreamInfoStandard = 0,
		FindStreamInfoMaxInfoLevel = 1
	}

	/// <summary>
	/// Each value is the uint bit pattern of a small negative number: 0xFFFFFFF6 is 2^32 - 10, and
	/// the next two are -11 and -12.
	/// </summary>
	public enum StandardHandles : uint
	{
		STD_INPUT_HANDLE = 0xFFFFFFF6,
		STD_OUTPUT_HANDLE = 0xFFFFFFF5,
		STD_ERROR_HANDLE = 0xFFFFFFF4
	}

	/// <summary>
	/// Selects which overlaid field of STRRET is valid: pOleStr for STRRET_WSTR, uOffset for
	/// STRRET_OFFSET, cStr for STRRET_CSTR. All three sit at offset 4, so reading the wrong one
	/// only reinterprets the same bytes.
	/// </summary>
	public enum STRRET_TYPE : uint
	{
		STRRET_WSTR							= 0,
		STRRET_OFFSET						= 1,
		STRRET_CSTR							= 2,
	}

	[Flags]
	public enum ShutdownReason : uint
	{
		SHTDN_REASON_FLAG_COMMENT_REQUIRED					= 0x01000000,
		SHTDN_REASON_FLAG_DIRTY_PROBLEM_ID_REQUIRED			= 0x02000000,
		SHTDN_REASON_FLAG_CLEAN_UI							= 0x04000000,
		SHTDN_REASON_FLAG_DIRTY_UI							= 0x08000000,
		SHTDN_REASON_FLAG_USER_DEFINED						= 0x40000000,
		SHTDN_REASON_FLAG_PLANNED							= 0x80000000,
		/// <summary>
		/// MAJOR_OTHER, MAJOR_NONE and MINOR_OTHER are all 0, so ORing any of them into a reason
		/// changes nothing, and HasFlag on any of them is always true.
		/// </summary>
		SHTDN_REASON_MAJOR_OTHER							= 0x00000000,
		SHTDN_REASON_MAJOR_NONE								= 0x00000000,
		SHTDN_REASON_MAJOR_HARDWARE							= 0x00010000,
		SHTDN_REASON_MAJOR_OPERATINGSYSTEM					= 0x00020000,
		SHTDN_REASON_MAJOR_SOFTWARE							= 0x00030000,
		SHTDN_REASON_MAJOR_APPLICATION						= 0x00040000,
		SHTDN_REASON_MAJOR_SYSTEM							= 0x00050000,
		SHTDN_REASON_MAJOR_POWER							= 0x00060000,
		SHTDN_REASON_MAJOR_LEGACY_API						= 0x00070000,
		SHTDN_REASON_MINOR_OTHER							= 0x00000000,
		/// <summary>
		/// MINOR_NONE is 0xFF rather than 0, unlike MAJOR_NONE, so it sets the whole low byte of
		/// the minor field.
		/// </summary>
		SHTDN_REASON_MINOR_NONE								= 0x000000ff,
		SHTDN_REASON_MINOR_MAINTENANCE						= 0x00000001,
		SHTDN_REASON_MINOR_INSTALLATION						= 0x00000002,
		SHTDN_REASON_MINOR_UPGRADE							= 0x00000003,
		SHTDN_REASON_MINOR_RECONFIG							= 0x00000004,
		SHTDN_REASON_MINOR_HUNG								= 0x00000005,
		SHTDN_REASON_MINOR_UNSTABLE							= 0x00000006,
		SHTDN_REASON_MINOR_DISK								= 0x00000007,
		SHTDN_REASON_MINOR_PROCESSOR						= 0x00000008,
		SHTDN_REASON_MINOR_NETWORKCARD						= 0x00000009,
		SHTDN_REASON_MINOR_POWER_SUPPLY						= 0x0000000a,
		SHTDN_REASON_MINOR_CORDUNPLUGGED					= 0x0000000b,
		SHTDN_REASON_MINOR_ENVIRONMENT						= 0x0000000c,
		SHTDN_REASON_MINOR_HARDWARE_DRIVER					= 0x0000000d,
		SHTDN_REASON_MINOR_OTHERDRIVER						= 0x0000000e,
		SHTDN_REASON_MINOR_BLUESCREEN						= 0x0000000F,
		SHTDN_REASON_MINOR_SERVICEPACK						= 0x00000010,
		SHTDN_REASON_MINOR_HOTFIX							= 0x00000011,
		SHTDN_REASON_MINOR_SECURITYFIX						= 0x00000012,
		SHTDN_REASON_MINOR_SECURITY							= 0x00000013,
		SHTDN_REASON_MINOR_NETWORK_CONNECTIVITY				= 0x00000014,
		SHTDN_REASON_MINOR_WMI								= 0x00000015,
		SHTDN_REASON_MINOR_SERVICEPACK_UNINSTALL			= 0x00000016,
		SHTDN_REASON_MINOR_HOTFIX_UNINSTALL					= 0x00000017,
		SHTDN_REASON_MINOR_SECURITYFIX_UNINSTALL			= 0x00000018,
		SHTDN_REASON_MINOR_MMC								= 0x00000019,
		SHTDN_REASON_MINOR_SYSTEMRESTORE					= 0x0000001a,
		SHTDN_REASON_MINOR_TERMSRV							= 0x00000020,
		SHTDN_REASON_MINOR_DC_PROMOTION						= 0x00000021,
		SHTDN_REASON_MINOR_DC_DEMOTION						= 0x00000022,
	}
}
