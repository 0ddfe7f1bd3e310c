/*
 * Declares the constant sets of the native JET database API as uint-backed enums, so each value
 * passes to a native call with the same bits. JET_GRBIT is one flat enum that holds the option
 * bits of many different calls, so unrelated members share numbers, and a value means something
 * only together with the call that receives it. The info-level enums are plain selectors for which
 * structure an info query fills. JetDbInfoUpgradeFlags and JetOnlineDefragFlags are bit sets.
 * JET_SNP and JET_SNT are the operation and phase codes handed to the JET_PFNSTATUS callback in
 * Structs.cs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestingFramework.Interop.Win32
{
#pragma warning disable 1591
	// Allow public missing XML comments

	[SuppressMessage("Microsoft.Design", "CA1069:EnumsShouldNotHaveDuplicatedValues", Justification = "Reviewed. Suppression is OK here.")]
	[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Reviewed. Suppression is OK here.")]
	public enum JET_GRBIT : UInt32
	{
		/// <summary>
		/// The "no options" value. JET_bitKeyAscending, JET_bitMoveFirst and JET_bitTableClassNone
		/// are also zero, so Enum.ToString on a zero grbit may print any of these names. Code
		/// should compare numbers, not printed names.
		/// </summary>
		JET_bitNil = 0x00000000,

		/// <summary>
		/// These Obsolete members raise a warning wherever they are used, but they keep their
		/// values. Their bits overlap live members: for example, 0x4 is also JET_bitBackupAtomic
		/// and JET_bitColumnNotNULL.
		/// </summary>
		[Obsolete]
		JET_bitTableCreateNoFixedVarColumnsInDerivedTables = 0x00000004,
		[Obsolete]
		JET_bitSubStrLimit = 0x00000004,
		[Obsolete]
		JET_bitStrLimit = 0x00000002,
		/// <summary>
		/// From here on, the same low bits repeat across groups; 0x1 alone is used by more than
		/// twenty members. OR together only flags meant for the same call, because a 0x1 bit cannot
		/// show whether it came from JET_bitDbReadOnly or JET_bitSeekEQ.
		/// </summary>
		JET_bitAbortSnapshot = 0x00000001,
		JET_bitAllDatabasesSnapshot = 0x00000001,
		JET_bitBackupAtomic = 0x00000004,
		JET_bitBackupEndAbort = 0x00000002,
		JET_bitBackupEndNormal = 0x00000001,
		JET_bitBackupIncremental = 0x00000001,
		JET_bitBackupSnapshot = 0x00000010,
		JET_bitBackupTruncateDone = 0x00000100,
		JET_bitBookmarkPermitVirtualCurrency = 0x00000001,
		JET_bitCheckUniqueness = 0x00000040,
		[Obsolete]
		JET_bitDbUpgrade = 0x00000200,
		/// <summary>
		/// Column flags are single bits meant to be combined. For example, JET_bitColumnTagged |
		/// JET_bitColumnMultiValued = 0x2 | 0x400 = 0x402.
		/// </summary>
		JET_bitColumnAutoincrement = 0x00000010,
		JET_bitColumnCompressed = 0x00080000,
		JET_bitColumnDeleteOnZero = 0x00020000,
		JET_bitColumnEscrowUpdate = 0x00000800,
		JET_bitColumnFinalize = 0x00004000,
		JET_bitColumnFixed = 0x00000001,
		JET_bitColumnMaybeNull = 0x00002000,
		JET_bitColumnMultiValued = 0x00000400,
		JET_bitColumnNotNULL = 0x00000004,
		JET_bitColumnTagged = 0x00000002,
		JET_bitColumnTTDescending = 0x00000080,
		JET_bitColumnTTKey = 0x00000040,
		JET_bitColumnUnversioned = 0x00001000,
		JET_bitColumnUpdatable = 0x00000020,
		JET_bitColumnUserDefinedDefault = 0x00008000,
		JET_bitColumnVersion = 0x00000008,
		JET_bitCommitLazyFlush = 0x00000001,
		JET_bitCompactRepair = 0x00000040,
		JET_bitCompactStats = 0x00000020,
		JET_bitContinueAfterThaw = 0x00000004,
		JET_bitCopySnapshot = 0x00000002,
		JET_bitCreateHintAppendSequential = 0x00000002,
		JET_bitCreateHintHotpointSequential = 0x00000004,
		JET_bitDbDeleteCorruptIndexes = 0x00000010,
		JET_bitDbDeleteUnicodeIndexes = 0x00000400,
		JET_bitDbExclusive = 0x00000002,
		JET_bitDbOverwriteExisting = 0x00000200,
		JET_bitDbReadOnly = 0x00000001,
		JET_bitDbRecoveryOff = 0x00000008,
		JET_bitDbShadowingOff = 0x00000080,
		JET_bitDeleteColumnIgnoreTemplateColumns = 0x00000001,
		JET_bitDeleteHintTableSequential = 0x00000100,
		JET_bitEightDotThreeSoftCompat = 0x00000002,
		JET_bitEnumerateCompressOutput = 0x00080000,
		JET_bitEnumerateCopy = 0x00000001,
		JET_bitEnumerateIgnoreDefault = 0x00000020,
		JET_bitEnumerateIgnoreUserDefinedDefault = 0x00100000,
		JET_bitEnumerateInRecordOnly = 0x00200000,
		JET_bitEnumeratePresenceOnly = 0x00020000,
		JET_bitEnumerateTaggedOnly = 0x00040000,
		JET_bitEscrowNoRollback = 0x00000001,
		JET_bitESE98FileNames = 0x00000001,
		JET_bitExplicitPrepare = 0x00000008,
		/// <summary>
		/// This value is 0x3, which is JET_bitForceDetach (0x1) plus the 0x2 bit. A test such as
		/// (grbit &amp; JET_bitForceDetach) != 0 is therefore also true for it.
		/// </summary>
		JET_bitForceCloseAndDetach = 0x00000003,
		JET_bitForceDetach = 0x00000001,
		JET_bitForceNewLog = 0x00000010,
		JET_bitFullColumnEndLimit = 0x00000200,
		JET_bitFullColumnStartLimit = 0x00000100,
		JET_bitIdleCompact = 0x00000002,
		JET_bitIdleFlushBuffers = 0x00000001,
		JET_bitIdleStatus = 0x00000004,
		JET_bitIncrementalSnapshot = 0x00000001,
		JET_bitIndexColumnMustBeNonNull = 0x00000002,
		JET_bitIndexColumnMustBeNull = 0x00000001,
		JET_bitIndexCrossProduct = 0x00004000,
		JET_bitIndexDisallowNull = 0x00000004,
		JET_bitIndexDisallowTruncation = 0x00010000,
		JET_bitIndexEmpty = 0x00000100,
		JET_bitIndexIgnoreAnyNull = 0x00000020,
		JET_bitIndexIgnoreFirstNull = 0x00000040,
		JET_bitIndexIgnoreNull = 0x00000008,
		JET_bitIndexKeyMost = 0x00008000,
		JET_bitIndexLazyFlush = 0x00000080,
		JET_bitIndexNestedTable = 0x00020000,
		JET_bitIndexPrimary = 0x00000002,
		JET_bitIndexSortNullsHigh = 0x00000400,
		JET_bitIndexTupleLimits = 0x00002000,
		JET_bitIndexTuples = 0x00001000,
		JET_bitIndexUnicode = 0x00000800,
		JET_bitIndexUnique = 0x00000001,
		JET_bitIndexUnversioned = 0x00000200,
		/// <summary>
		/// Ascending is zero, so it cannot be detected with a bit test. A key is ascending exactly
		/// when the 0x1 JET_bitKeyDescending bit is clear.
		/// </summary>
		JET_bitKeyAscending = 0x00000000,
		JET_bitKeyDataZeroLength = 0x00000010,
		JET_bitKeyDescending = 0x00000001,
		JET_bitLogStreamMustExist = 0x00000040,
		JET_bitLSCursor = 0x00000002,
		JET_bitLSReset = 0x00000001,
		JET_bitLSTable = 0x00000004,
		/// <summary>
		/// Zero, like JET_bitNil. A move call given no flags gets this value.
		/// </summary>
		JET_bitMoveFirst = 0x00000000,
		JET_bitMoveKeyNE = 0x00000001,
		JET_bitNewKey = 0x00000001,
		JET_bitNoMove = 0x00000002,
		JET_bitNormalizedKey = 0x00000008,
		/// <summary>
		/// 0x80000000 sets the sign bit of a 32-bit value. The UInt32 backing lets this literal and
		/// the other high object bits fit as positive enum values.
		/// </summary>
		JET_bitObjectSystem = 0x80000000,
		JET_bitObjectTableDerived = 0x10000000,
		JET_bitObjectTableFixedDDL = 0x40000000,
		JET_bitObjectTableNoFixedVarColumnsInDerivedTables = 0x04000000,
		JET_bitObjectTableTemplate = 0x20000000,
		JET_bitPartialColumnEndLimit = 0x00000800,
		JET_bitPartialColumnStartLimit = 0x00000400,
		JET_bitPrereadBackward = 0x00000002,
		JET_bitPrereadForward = 0x00000001,
		JET_bitRangeInclusive = 0x00000001,
		JET_bitRangeInstantDuration = 0x00000004,
		JET_bitRangeRemove = 0x00000008,
		JET_bitRangeUpperLimit = 0x00000002,
		JET_bitReadLock = 0x00000001,
		JET_bitRecordInIndex = 0x00000001,
		JET_bitRecordNotInIndex = 0x00000002,
		JET_bitRecoveryWithoutUndo = 0x00000008,
		JET_bitReplayIgnoreLostLogs = 0x00000080,
		JET_bitReplayIgnoreMissingDB = 0x00000004,
		JET_bitReplayMissingMapEntryDB = 0x00000020,
		JET_bitRetrieveCopy = 0x00000001,
		JET_bitRetrieveFromIndex = 0x00000002,
		JET_bitRetrieveFromPrimaryBookmark = 0x00000004,
		JET_bitRetrieveHintReserve1 = 0x00000008,
		JET_bitRetrieveHintReserve2 = 0x00000040,
		JET_bitRetrieveHintReserve3 = 0x00000080,
		JET_bitRetrieveHintTableScanBackward = 0x00000020,
		JET_bitRetrieveHintTableScanForward = 0x00000010,
		/// <summary>
		/// JET_bitRetrieveIgnoreDefault (0x20) and JET_bitRetrieveNull (0x10) reuse the bits of the
		/// two table-scan hints just above. Which meaning applies depends on the call, not on the
		/// enum.
		/// </summary>
		JET_bitRetrieveIgnoreDefault = 0x00000020,
		JET_bitRetrieveLongId = 0x00000040,
		JET_bitRetrieveLongValueRefCount = 0x00000080,
		JET_bitRetrieveNull = 0x00000010,
		JET_bitRetrieveTag = 0x00000008,
		JET_bitRetrieveTuple = 0x00000800,
		JET_bitRollbackAll = 0x00000001,
		/// <summary>
		/// Each seek comparison is a separate bit: EQ 0x1, LT 0x2, LE 0x4, GE 0x8, GT 0x10.
		/// </summary>
		JET_bitSeekEQ = 0x00000001,
		JET_bitSeekGE = 0x00000008,
		JET_bitSeekGT = 0x00000010,
		JET_bitSeekLE = 0x00000004,
		JET_bitSeekLT = 0x00000002,
		JET_bitSetAppendLV = 0x00000001,
		JET_bitSetCompressed = 0x00020000,
		JET_bitSetIndexRange = 0x00000020,
		JET_bitSetIntrinsicLV = 0x00000400,
		JET_bitSetOverwriteLV = 0x00000004,
		JET_bitSetRevertToDefaultValue = 0x00000200,
		JET_bitSetSeparateLV = 0x00000040,
		JET_bitSetSizeLV = 0x00000008,
		JET_bitSetUncompressed = 0x00010000,
		JET_bitSetUniqueMultiValues = 0x00000080,
		JET_bitSetUniqueNormalizedMultiValues = 0x00000100,
		JET_bitSetZeroLength = 0x00000020,
		JET_bitSpaceHintsUtilizeParentSpace = 0x00000001,

		/// <summary>
		/// The table classes are not single bits. They are a 4-bit number stored in bits 16–19, so
		/// Class3 (0x30000) equals Class1 | Class2. To read a class, mask first: (grbit &amp;
		/// JET_bitTableClassMask) == JET_bitTableClass3. HasFlag(JET_bitTableClass1) is true for
		/// classes 3, 5, 7 and the other odd classes.
		/// </summary>
		JET_bitTableClass1 = 0x00010000,
		JET_bitTableClass2 = 0x00020000,
		JET_bitTableClass3 = 0x00030000,
		JET_bitTableClass4 = 0x00040000,
		JET_bitTableClass5 = 0x00050000,
		JET_bitTableClass6 = 0x00060000,
		JET_bitTableClass7 = 0x00070000,
		JET_bitTableClass8 = 0x00080000,
		JET_bitTableClass9 = 0x00090000,
		JET_bitTableClass10 = 0x000A0000,
		JET_bitTableClass11 = 0x000B0000,
		JET_bitTableClass12 = 0x000C0000,
		JET_bitTableClass13 = 0x000D0000,
		JET_bitTableClass14 = 0x000E0000,
		JET_bitTableClass15 = 0x000F0000,

		/// <summary>
		/// Same value as JET_bitTableClass15, since Class15 fills the whole 4-bit field. Use it to
		/// clear or extract the class without disturbing other bits.
		/// </summary>
		JET_bitTableClassMask = 0x000F0000,

		JET_bitTableClassNone = 0x00000000,
		JET_bitTableCreateFixedDDL = 0x00000001,
		JET_bitTableCreateTemplateTable = 0x00000002,
		JET_bitTableDenyRead = 0x00000002,
		JET_bitTableDenyWrite = 0x00000001,
		JET_bitTableInfoBookmark = 0x00000002,
		JET_bitTableInfoRollback = 0x00000004,
		JET_bitTableInfoUpdatable = 0x00000001,
		JET_bitTableNoCache = 0x00000020,
		JET_bitTableOpportuneRead = 0x00000080,
		JET_bitTablePermitDDL = 0x00000010,
		JET_bitTablePreread = 0x00000040,
		JET_bitTableReadOnly = 0x00000004,
		JET_bitTableSequential = 0x00008000,
		JET_bitTableUpdatable = 0x00000008,
		JET_bitTermAbrupt = 0x00000002,
		JET_bitTermComplete = 0x00000001,
		JET_bitTermDirty = 0x00000008,
		JET_bitTermStopBackup = 0x00000004,
		JET_bitTransactionReadOnly = 0x00000001,
		JET_bitTruncateLogsAfterRecovery = 0x00000010,
		/// <summary>
		/// Both temporary-table members here are 0x20, so a set 0x20 bit does not say which of the
		/// two was meant.
		/// </summary>
		JET_bitTTErrorOnDuplicateInsertion = 0x00000020,
		JET_bitTTForceMaterialization = 0x00000020,
		JET_bitTTForwardOnly = 0x00000040,
		JET_bitTTIndexed = 0x00000001,
		JET_bitTTIntrinsicLVsOnly = 0x00000080,
		JET_bitTTScrollable = 0x00000008,
		JET_bitTTSortNullsHigh = 0x00000010,
		JET_bitTTUnique = 0x00000002,
		JET_bitTTUpdatable = 0x00000004,
		JET_bitUpdateCheckESE97Compatibility = 0x00000001,
		JET_bitWaitAllLevel0Commit = 0x00000008,
		JET_bitWaitLastLevel0Commit = 0x00000002,
		JET_bitWriteLock = 0x00000002,
	}

	/// <summary>
	/// Sequential query levels 0 through 7, not bits. JET_ObjInfoMax (8) comes after the last real
	/// level.
	/// </summary>
	[SuppressMessage(
		"Microsoft.Design",
		"CA1008:EnumsShouldHaveZeroValue",
		Justification = "Winner: Observed values from Interop.")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Names should match Interop.")]
	public enum JetObjectInfoLevel : uint
	{
		JET_ObjInfo = 0x00000000,
		JET_ObjInfoListNoStats = 0x00000001,
		JET_ObjInfoList = 0x00000002,
		JET_ObjInfoSysTabCursor = 0x00000003,
		JET_ObjInfoListACM = 0x00000004,
		JET_ObjInfoNoStats = 0x00000005,
		JET_ObjInfoSysTabReadOnly = 0x00000006,
		JET_ObjInfoRulesLoaded = 0x00000007,
		JET_ObjInfoMax = 0x00000008,
	}

	/// <summary>
	/// The low values are levels, and level 2 is not defined. The top three members are option bits
	/// ORed onto a level. For example, JET_ColInfoList | JET_ColInfoGrbitSortByColumnid = 0x1 |
	/// 0x20000000 = 0x20000001. The enum has no [Flags], so such a combination prints as a number.
	/// </summary>
	[SuppressMessage(
		"Microsoft.Design",
		"CA1008:EnumsShouldHaveZeroValue",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetColumnInfoLevel : uint
	{
		JET_ColInfo = 0x00000000,
		JET_ColInfoList = 0x00000001,
		JET_ColInfoSysTabCursor = 0x00000003,
		JET_ColInfoBase = 0x00000004,
		JET_ColInfoListCompact = 0x00000005,
		JET_ColInfoByColid = 0x00000006,
		[Obsolete]
		JET_ColInfoListSortColumnid = 0x00000007,
		JET_ColInfoBaseByColid = 0x00000008,
		JET_ColInfoGrbitNonDerivedColumnsOnly = 0x80000000,
		JET_ColInfoGrbitMinimalInfo = 0x40000000,
		JET_ColInfoGrbitSortByColumnid = 0x20000000
	}

	/// <summary>
	/// Index info levels run in order from 0 to 0xC. Each value picks one query form and is passed
	/// alone.
	/// </summary>
	[SuppressMessage(
		"Microsoft.Usage",
		"CA2217:DoNotMarkEnumsWithFlags",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetIndexInfoLevel : uint
	{
		JET_IdxInfo = 0x00000000,
		JET_IdxInfoList = 0x00000001,
		JET_IdxInfoSysTabCursor = 0x00000002,
		JET_IdxInfoOLC = 0x00000003,
		JET_IdxInfoResetOLC = 0x00000004,
		JET_IdxInfoSpaceAlloc = 0x00000005,
		JET_IdxInfoLCID = 0x00000006,
		JET_IdxInfoCount = 0x00000007,
		JET_IdxInfoVarSegMac = 0x00000008,
		JET_IdxInfoIndexId = 0x00000009,
		JET_IdxInfoKeyMost = 0x0000000A,
		JET_IdxInfoCreateIndex = 0x0000000B,
		JET_IdxInfoCreateIndex2 = 0x0000000C
	}

	[SuppressMessage(
		"Microsoft.Usage",
		"CA2217:DoNotMarkEnumsWithFlags",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetInstanceMiscInfoLevel : uint
	{
		/// <summary>
		/// The only level defined is zero, which is also the default value of this enum.
		/// </summary>
		JET_InstanceMiscInfoLogSignature = 0x00000000,
	}

	/// <summary>
	/// Two independent bits. A value of 3 means both are set.
	/// </summary>
	[Flags]
	[SuppressMessage(
		"Microsoft.Usage",
		"CA2217:DoNotMarkEnumsWithFlags",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetDbInfoUpgradeFlags : uint
	{
		Upgradeable = 0x00000001,
		AlreadyUpgraded = 0x00000002,
	}

	/// <summary>
	/// Database info selectors, with no members at 0x10 or 0x12. Pass one value, not a combination.
	/// </summary>
	[SuppressMessage(
		"Microsoft.Usage",
		"CA2217:DoNotMarkEnumsWithFlags",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetDatabaseInfoLevel : uint
	{
		JET_DbInfoFilename = 0x00000000,
		JET_DbInfoConnect = 0x00000001,
		JET_DbInfoCountry = 0x00000002,
		JET_DbInfoLCID = 0x00000003,
		JET_DbInfoCp = 0x00000004,
		JET_DbInfoCollate = 0x00000005,
		JET_DbInfoOptions = 0x00000006,
		JET_DbInfoTransactions = 0x00000007,
		JET_DbInfoVersion = 0x00000008,
		JET_DbInfoIsam = 0x00000009,
		JET_DbInfoFilesize = 0x0000000A,
		JET_DbInfoSpaceOwned = 0x0000000B,
		JET_DbInfoSpaceAvailable = 0x0000000C,
		JET_DbInfoUpgrade = 0x0000000D,
		JET_DbInfoMisc = 0x0000000E,
		JET_DbInfoDBInUse = 0x0000000F,
		JET_DbInfoPageSize = 0x00000011,
		JET_DbInfoFileType = 0x00000013,
	}

	/// <summary>
	/// JET_OnlineDefragDisable is zero, meaning no bits. JET_OnlineDefragAll (0xffff) covers all
	/// low 16 bits, including the obsolete 0x1, so HasFlag on JET_OnlineDefragAll is true for every
	/// defined bit.
	/// </summary>
	[Flags]
	[SuppressMessage(
		"Microsoft.Usage",
		"CA2217:DoNotMarkEnumsWithFlags",
		Justification = "Winner. Values from Interop")]
	[SuppressMessage(
		"StyleCop.CSharp.NamingRules",
		"SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
		Justification = "Name should match Interop")]
	public enum JetOnlineDefragFlags : uint
	{
		JET_OnlineDefragDisable = 0x00000000,
		[Obsolete]
		JET_OnlineDefragAllOBSOLETE = 0x00000001,
		JET_OnlineDefragDatabases = 0x00000002,
		JET_OnlineDefragSpaceTrees = 0x00000004,  // Space Map trees
		JET_OnlineDefragAll = 0x0000ffff,  // All valid online defrag flags
	}

    /// <summary>
    /// Numbering starts at 1, so default(JetDbState) is 0 and matches no named state.
    /// </summary>
    public enum JetDbState : uint
    {
        JET_dbstateJustCreated = 1,
        JET_dbstateDirtyShutdown = 2,
        JET_dbstateCleanShutdown = 3,
        JET_dbstateBeingConverted = 4,
        JET_dbstateForceDetach = 5
    }

    /// <summary>
    /// Levels lie on a 0–75 scale in increasing order, so they can be compared numerically, for
    /// example level &gt;= JET_EventLoggingLevelMedium.
    /// </summary>
    public enum JetEventLoggingLevel : UInt32
    {
        JET_EventLoggingDisable = 0,
        JET_EventLoggingLevelLow = 25,
        JET_EventLoggingLevelMedium = 50,
        JET_EventLoggingLevelHigh = 75
    }

    public enum JetExceptionAction : UInt32
    {
        JET_ExceptionMsgBox = 1,
        JET_ExceptionNone = 2
    }

    /// <summary>
    /// The codes skip 1 and 6. The zero value is JET_prepInsert, so a JetPrepareUpdateCode left at
    /// its default requests an insert.
    /// </summary>
    public enum JetPrepareUpdateCode : uint
    {
        JET_prepInsert              = 0,
        JET_prepReplace             = 2,
        JET_prepCancel              = 3,
        JET_prepReplaceNoLock       = 4,
        JET_prepInsertCopy          = 5,
        JET_prepInsertCopyDeleteOriginal = 7
    }

    [SuppressMessage(
        "Microsoft.Design",
        "CA1008:EnumsShouldHaveZeroValue",
        Justification = "Winner. For consistency with win32.")]
    [SuppressMessage(
        "Microsoft.Naming",
        "CA1712:DoNotPrefixEnumValuesWithTypeName",
        Justification = "Values to match win32.")]
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter",
        Justification = "Names should match Interop")]
    public enum JET_OBJTYP : uint
    {
        /// <summary>
        /// The zero value is the nil object type. Only one real type, table, is defined.
        /// </summary>
        JET_objtypNil = 0,
        JET_objtypTable = 1
    }

    /// <summary>
    /// Operation codes passed as the snp argument of JET_PFNSTATUS. They are not contiguous and
    /// have no zero member.
    /// </summary>
    public enum JET_SNP : uint
    {
        JET_snpRepair = 2,
        JET_snpCompact = 4,
        JET_snpRestore = 8,
        JET_snpBackup = 9,
        JET_snpUpgrade = 10,
        JET_snpScrub = 11,
        JET_snpUpgradeRecordFormat = 12
    }

    public enum JET_SNT : uint
    {
        JET_sntBegin = 5,
        JET_sntRequirements = 7,
        /// <summary>
        /// JET_sntProgress is zero, so default(JET_SNT) reads as a progress notification. The
        /// numbers do not follow the begin/progress/complete order.
        /// </summary>
        JET_sntProgress = 0,
        JET_sntComplete = 6,
        JET_sntFail = 3
    }

#pragma warning restore 1591
}
