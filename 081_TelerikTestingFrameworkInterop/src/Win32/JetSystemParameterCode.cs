/*
 * Gives names to the numeric codes of the JET database engine's system parameters, which the
 * summary ties to JetGetSystemParameter and JetSetSystemParameter. The System namespace is
 * imported for the Obsolete attribute on two members. Members are sorted by name, not by value.
 * Adding a code means placing it by name and checking its number by hand, because C# allows two
 * enum members to share a value without any error.
 */
using System;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// These codes determine the parameter being set or queried.  These are used by functions like JetGetSystemParameter or 
    /// JetSetSystemParameter. MSDN：https://msdn.microsoft.com/en-us/library/gg269258.aspx
    /// </summary>
    public enum JetSystemParameterCode : uint
    {
        /// <summary>
        /// The uint underlying type means a cast yields the listed number unchanged as an unsigned
        /// 32-bit value; for example, (uint)JET_paramAccessDeniedRetryPeriod is 53.
        /// </summary>
        JET_paramAccessDeniedRetryPeriod = 53,
        JET_paramAlternateDatabaseRecoveryPath = 113,
        JET_paramBackupChunkSize = 66,
        JET_paramBackupOutstandingReads = 67,
        JET_paramBaseName = 3,
        /// <summary>
        /// Marking the member Obsolete keeps code 22 resolvable by name while any use of it draws a
        /// compiler warning.
        /// </summary>
        [Obsolete]
        JET_paramBatchIOBufferMax = 22,
        JET_paramCachedClosedTables = 125,
        JET_paramCacheSize = 41,
        JET_paramCacheSizeMax = 23,
        JET_paramCacheSizeMin = 60,
        JET_paramCheckFormatWhenOpenFail = 44,
        JET_paramCheckpointDepthMax = 24,
        JET_paramCheckpointIOMax = 135,
        JET_paramCircularLog = 17,
        JET_paramCleanupMismatchedLogFiles = 77,
        JET_paramCommitDefault = 16,
        JET_paramConfiguration = 129,
        JET_paramCreatePathIfNotExist = 100,
        JET_paramDatabasePageSize = 64,
        JET_paramDbExtensionSize = 18,
        JET_paramDefragmentSequentialBTrees = 160,
        JET_paramDefragmentSequentialBTreesDensityCheckFrequency = 161,
        JET_paramDeleteOldLogs = 48,
        JET_paramDeleteOutOfRangeLogs = 52,
        JET_paramDisableCallbacks = 65,
        JET_paramDisablePerfmon = 107,
        JET_paramEnableAdvanced = 130,
        JET_paramEnableFileCache = 126,
        JET_paramEnableIndexChecking = 45,
        JET_paramEnableIndexCleanup = 54,
        JET_paramEnableOnlineDefrag = 35,
        JET_paramEnablePersistedCallbacks = 156,
        JET_paramEnableTempTableVersioning = 46,
        JET_paramEnableViewCache = 127,
        JET_paramErrorToString = 70,
        JET_paramEventLogCache = 99,
        JET_paramEventLoggingLevel = 51,
        JET_paramEventSource = 4,
        JET_paramEventSourceKey = 49,
        JET_paramExceptionAction = 98,
        JET_paramGlobalMinVerPages = 81,
        JET_paramIgnoreLogVersion = 47,
        JET_paramIndexTupleIncrement = 132,
        JET_paramIndexTuplesLengthMax = 111,
        JET_paramIndexTuplesLengthMin = 110,
        JET_paramIndexTupleStart = 133,
        JET_paramIndexTuplesToIndexMax = 112,
        JET_paramIOPriority = 152,
        JET_paramIOThrottlingTimeQuanta = 162,
        JET_paramKeyMost = 134,
        JET_paramLegacyFileNames = 136,
        JET_paramLogBuffers = 12,
        JET_paramLogCheckpointPeriod = 14,
        JET_paramLogFileCreateAsynch = 69,
        JET_paramLogFilePath = 2,
        JET_paramLogFileSize = 11,
        JET_paramLogWaitingUserMax = 15,
        JET_paramLRUKCorrInterval = 25,
        JET_paramLRUKHistoryMax = 26,
        JET_paramLRUKPolicy = 27,
        JET_paramLRUKTimeout = 28,
        /// <summary>
        /// Like the member at 22, this one stays in the enum so code 29 still has a name, but
        /// referencing it raises an Obsolete warning.
        /// </summary>
        [Obsolete]
        JET_paramLRUKTrxCorrInterval = 29,
        /// <summary>
        /// The four coalesce members run 164 to 167, but sorting by name lists them as 166, 164,
        /// 167, 165, so adjacent lines are not adjacent codes.
        /// </summary>
        JET_paramLVChunkSizeMost = 163,
        JET_paramMaxCoalesceReadGapSize = 166,
        JET_paramMaxCoalesceReadSize = 164,
        JET_paramMaxCoalesceWriteGapSize = 167,
        JET_paramMaxCoalesceWriteSize = 165,
        JET_paramMaxColtyp = 131,
        JET_paramMaxCursors = 8,
        JET_paramMaxInstances = 104,
        JET_paramMaxOpenTables = 6,
        JET_paramMaxSessions = 5,
        JET_paramMaxTemporaryTables = 10,
        JET_paramMaxVerPages = 9,
        JET_paramNoInformationEvent = 50,
        JET_paramOneDatabasePerSession = 102,
        JET_paramOSSnapshotTimeout = 82,
        JET_paramOutstandingIOMax = 30,
        JET_paramPageFragment = 20,
        JET_paramPageHintCacheSize = 101,
        JET_paramPageTempDBMin = 19,
        JET_paramPreferredMaxOpenTables = 7,
        JET_paramPreferredVerPages = 63,
        JET_paramRecordUpgradeDirtyLevel = 78,
        JET_paramRecovery = 34,
        JET_paramRuntimeCallback = 73,
        JET_paramSLVProviderEnable = 68,
        JET_paramStartFlushThreshold = 31, 
        JET_paramStopFlushThreshold = 32, 
        /// <summary>
        /// Because this member is 0, default(JetSystemParameterCode) and any unassigned field of
        /// this type read as JET_paramSystemPath rather than as a "no parameter" value.
        /// </summary>
        JET_paramSystemPath = 0,
        /// <summary>
        /// The fifteen table-class names use the consecutive codes 137 to 151, so ClassN equals 136
        /// + N; for example, Class9 is 145. Text sorting puts Class10 through Class15 before
        /// Class1.
        /// </summary>
        JET_paramTableClass10Name = 146,
        JET_paramTableClass11Name = 147,
        JET_paramTableClass12Name = 148,
        JET_paramTableClass13Name = 149,
        JET_paramTableClass14Name = 150,
        JET_paramTableClass15Name = 151,
        JET_paramTableClass1Name = 137,
        JET_paramTableClass2Name = 138,
        JET_paramTableClass3Name = 139,
        JET_paramTableClass4Name = 140,
        JET_paramTableClass5Name = 141,
        JET_paramTableClass6Name = 142,
        JET_paramTableClass7Name = 143,
        JET_paramTableClass8Name = 144,
        JET_paramTableClass9Name = 145,
        /// <summary>
        /// JET_paramTempPath is 1 and JET_paramLogFilePath is 2, so together with
        /// JET_paramSystemPath the path settings take the three lowest codes.
        /// </summary>
        JET_paramTempPath = 1,
        JET_paramUnicodeIndexDefault = 72,
        JET_paramVerPageSize = 128,
        JET_paramVersionStoreTaskQueueMax = 105,
        JET_paramWaitLogFlush = 13,
        JET_paramWaypointLatency = 153,
        JET_paramZeroDatabaseDuringBackup = 71,
    }
}
