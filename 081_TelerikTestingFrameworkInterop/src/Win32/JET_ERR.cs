using System;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Negative values are errors, positive values are warnings and zero is success; test with &lt;
    /// 0 rather than != 0 to detect failure.
    /// </summary>
    public enum JET_ERR
	{
		JET_errSuccess = 0,
		JET_wrnNyi = -1,
		JET_errRfsFailure = -100,
		JET_errRfsNotArmed = -101,
		JET_errFileClose = -102,
		JET_errOutOfThreads = -103,
		JET_errTooManyIO = -105,
		JET_errTaskDropped = -106,
		JET_errInternalError = -107,
		/// <summary>
		/// This is a super badness, "impossible" error.
		/// </summary>
		JET_errDatabaseBufferDependenciesCorrupted = -255,
		JET_wrnRemainingVersions = 321,
		JET_errPreviousVersion = -322,
		JET_errPageBoundary = -323,
		JET_errKeyBoundary = -324,
		JET_errBadPageLink = -327,
		JET_errBadBookmark = -328,
		JET_errNTSystemCallFailed = -334,
		JET_errBadParentPageLink = -338,
		/// <summary>
		/// Avail extent cache is out of sync. Needs to be rebuilt.
		/// </summary>
		JET_errSPAvailExtCacheOutOfSync = -340,
		/// <summary>
		/// AvailExt space tree is corrupt. Needs to be rebuilt.
		/// </summary>
		JET_errSPAvailExtCorrupted = -341,
		/// <summary>
		/// Out of memory allocating an AvailExt cache node.
		/// </summary>
		JET_errSPAvailExtCacheOutOfMemory = -342,
		/// <summary>
		/// OwnExt space tree is corrupt.
		/// </summary>
		JET_errSPOwnExtCorrupted = -343,
		JET_errDbTimeCorrupted = -344,
		JET_wrnUniqueKey = 345,
		JET_errKeyTruncated = -346,
		JET_wrnSeparateLongValue = 406,
		/// <summary>
		/// Shares 1039 with JET_wrnRecordFoundLess and JET_wrnSeekNotEqual, so ToString and switch
		/// on this value cannot tell them apart.
		/// </summary>
		JET_wrnRecordFoundGreater = 1039,
		JET_wrnRecordFoundLess = 1039,
		/// <summary>
		/// Same value as JET_errNullInvalid, so the two names are aliases.
		/// </summary>
		JET_errColumnIllegalNull = -1504,
		JET_errKeyTooBig = -408,
		JET_errInvalidLoggedOperation = -500,
		JET_errLogFileCorrupt = -501,
		JET_errNoBackupDirectory = -503,
		JET_errBackupDirectoryNotEmpty = -504,
		JET_errBackupInProgress = -505,
		JET_errRestoreInProgress = -506,
		JET_errMissingPreviousLogFile = -509,
		JET_errLogWriteFail = -510,
		JET_errLogDisabledDueToRecoveryFailure = -511,
		JET_errCannotLogDuringRecoveryRedo = -512,
		JET_errLogGenerationMismatch = -513,
		JET_errBadLogVersion = -514,
		JET_errInvalidLogSequence = -515,
		JET_errLoggingDisabled = -516,
		JET_errLogBufferTooSmall = -517,
		JET_errLogSequenceEnd = -519,
		JET_errNoBackup = -520,
		JET_errInvalidBackupSequence = -521,
		JET_errBackupNotAllowedYet = -523,
		JET_errDeleteBackupFileFail = -524,
		JET_errMakeBackupDirectoryFail = -525,
		JET_errInvalidBackup = -526,
		JET_errRecoveredWithErrors = -527,
		JET_errMissingLogFile = -528,
		JET_errLogDiskFull = -529,
		JET_errBadLogSignature = -530,
		JET_errBadDbSignature = -531,
		JET_errBadCheckpointSignature = -532,
		/// <summary>
		/// Checkpoint file corrupted. Jet will rebuild checkpoint file.
		/// </summary>
		JET_errCheckpointCorrupt = -533,
		JET_errMissingPatchPage = -534,
		JET_errBadPatchPage = -535,
		JET_errRedoAbruptEnded = -536,
		JET_errBadSLVSignature = -537,
		/// <summary>
		/// patch file is missing.
		/// </summary>
		JET_errPatchFileMissing = -538,
		/// <summary>
		/// Database does not belong with the current set of log files.
		/// </summary>
		JET_errDatabaseLogSetMismatch = -539,
		/// <summary>
		/// The same database is being restored from two different streaming backup files.
		/// </summary>
		JET_errDatabaseStreamingFileMismatch = -540,
		/// <summary>
		/// Size of log file does not match JET_paramLogFileSize.
		/// </summary>
		JET_errLogFileSizeMismatch = -541,
		/// <summary>
		/// No valid checkpoint file found.
		/// </summary>
		JET_errCheckpointFileNotFound = -542,
		/// <summary>
		/// current log file missing, and this instance was not shutdown cleanly (hard recovery is required from
		///                         this point to find out what happened to this log file).
		/// </summary>
		JET_errRequiredLogFilesMissing = -543,
		/// <summary>
		/// soft recovery is going to be run on a backup database.
		/// </summary>
		JET_errSoftRecoveryOnBackupDatabase = -544,
		JET_errLogFileSizeMismatchDatabasesConsistent = -545,
		JET_errLogSectorSizeMismatch = -546,
		JET_errLogSectorSizeMismatchDatabasesConsistent = -547,
		JET_errLogSequenceEndDatabasesConsistent = -548,
		/// <summary>
		/// One or more log files have to be played into the database when no-logging streaming file exists.
		/// </summary>
		JET_errStreamingDataNotLogged = -549,
		/// <summary>
		/// Database was not shutdown cleanly and recovery was not successful in bringing the database to a clean state.
		/// </summary>
		JET_errDatabaseDirtyShutdown = -550,
		/// <summary>
		/// Consistent timestamps of attached dbs do not match.
		/// </summary>
		JET_errConsistentTimeMismatch = -551,
		JET_errDatabasePatchFileMismatch = -552,
		/// <summary>
		/// Last LR indicates that enough logs were not included.
		/// </summary>
		JET_errEndingRestoreLogTooLow = -553,
		/// <summary>
		/// Logs included don't help the restore pick up where the database file left off (e.g. they're too high).
		/// </summary>
		JET_errStartingRestoreLogTooHigh = -554,
		JET_errGivenLogFileHasBadSignature = -555,
		JET_errGivenLogFileIsNotContiguous = -556,
		/// <summary>
		/// RestorePath does not contain enough log files to restore to requested point.
		/// </summary>
		JET_errMissingRestoreLogFiles = -557,
		/// <summary>
		/// Current log file has bad signature. We will create a new log file.
		/// </summary>
		JET_wrnExistingLogFileHasBadSignature = 558,
		/// <summary>
		/// Current log file is not contigous with previous generations. We will create a new log file
		/// </summary>
		JET_wrnExistingLogFileIsNotContiguous = 559,
		/// <summary>
		/// A full backup of the database is missing before an incremental backup.
		/// </summary>
		JET_errMissingFullBackup = -560,
		JET_errBadBackupDatabaseSize = -561,
		JET_errDatabaseAlreadyUpgraded = -562,
		JET_errDatabaseIncompleteUpgrade = -563,
		/// <summary>
		/// skip the current record
		/// </summary>
		JET_wrnSkipThisRecord = 564,
		/// <summary>
		/// not all required current log files are present for continuous restore
		/// </summary>
		JET_errMissingCurrentLogFiles = -565,
		JET_errDbTimeTooOld = -566,
		JET_errDbTimeTooNew = -567,
		/// <summary>
		/// some log or patch files are missing during backup
		/// </summary>
		JET_errMissingFileToBackup = -569,
		JET_errLogTornWriteDuringHardRestore = -570,
		JET_errLogTornWriteDuringHardRecovery = -571,
		JET_errLogCorruptDuringHardRestore = -573,
		JET_errLogCorruptDuringHardRecovery = -574,
		JET_errMustDisableLoggingForDbUpgrade = -575,
		JET_errBadRestoreTargetInstance = -577,
		/// <summary>
		/// instance specified as restore target is running
		/// </summary>
		JET_wrnTargetInstanceRunning = 578,
		JET_errRecoveredWithoutUndo = -579,
		JET_errDatabasesNotFromSameSnapshot = -580,
		JET_errSoftRecoveryOnSnapshot = -581,
		JET_errCommittedLogFilesMissing = -582,
		/// <summary>
		/// Unsupported logfile sector size
		/// </summary>
		JET_errSectorSizeNotSupported = -583,
		JET_errRecoveredWithoutUndoDatabasesConsistent = -584,
		/// <summary>
		/// Recovery has exited cleanly but all the required log files were not present.
		/// </summary>
		JET_wrnCommittedLogFilesLost = 585,
		/// <summary>
		/// A committed log file has a corrupt header.
		///  May be caused by incomplete log files or a database incorrectly configured for lazy commits.
		/// </summary>
		JET_errCommittedLogFileCorrupt = -586,
		/// <summary>
		/// If any of the required log files (flushed tx) was found corrupt.
		/// </summary>
		JET_wrnCommittedLogFilesRemoved = 587,
		JET_wrnDatabaseRepaired = 595,
		JET_errUnicodeTranslationBufferTooSmall = -601,
		JET_errUnicodeTranslationFail = -602,
		JET_errUnicodeNormalizationNotSupported = -603,
		JET_errExistingLogFileHasBadSignature = -610,
		JET_errExistingLogFileIsNotContiguous = -611,
		/// <summary>
		/// Checksum error in a log file.
		/// </summary>
		JET_errLogReadVerifyFailure = -612,
		/// <summary>
		/// Checksum error in an SLV file.
		/// </summary>
		JET_errSLVReadVerifyFailure = -613,
		/// <summary>
		/// Temporary max log checkpoint depth exceeded; proper use of BeginExternalBackup() will eliminate this.
		/// </summary>
		JET_errCheckpointDepthTooDeep = -614,
		JET_errRestoreOfNonBackupDatabase = -615,
		/// <summary>
		/// Backup (full or incremental) was stopped before all required log files were copied.
		/// </summary>
		JET_errLogFileNotCopied = -616,
		JET_errInvalidGrbit = -900,
		JET_errTermInProgress = -1000,
		JET_errFeatureNotAvailable = -1001,
		JET_errInvalidName = -1002,
		JET_errInvalidParameter = -1003,
		/// <summary>
		/// Column is NULL-valued
		/// </summary>
		JET_wrnColumnNull = 1004,
		JET_wrnBufferTruncated = 1006,
		/// <summary>
		/// Database is already attached
		/// </summary>
		JET_wrnDatabaseAttached = 1007,
		JET_errDatabaseFileReadOnly = -1008,
		JET_wrnSortOverflow = 1009,
		JET_errInvalidDatabaseId = -1010,
		JET_errOutOfMemory = -1011,
		JET_errOutOfDatabaseSpace = -1012,
		JET_errOutOfCursors = -1013,
		JET_errOutOfBuffers = -1014,
		JET_errTooManyIndexes = -1015,
		JET_errTooManyKeys = -1016,
		JET_errRecordDeleted = -1017,
		JET_errReadVerifyFailure = -1018,
		JET_errPageNotInitialized = -1019,
		JET_errOutOfFileHandles = -1020,
		JET_errDiskReadVerificationFailure = -1021,
		JET_errDiskIO = -1022,
		JET_errInvalidPath = -1023,
		JET_errInvalidSystemPath = -1024,
		JET_errInvalidLogDirectory = -1025,
		JET_errRecordTooBig = -1026,
		JET_errTooManyOpenDatabases = -1027,
		JET_errInvalidDatabase = -1028,
		JET_errNotInitialized = -1029,
		JET_errAlreadyInitialized = -1030,
		JET_errInitInProgress = -1031,
		JET_errFileAccessDenied = -1032,
		JET_errBufferTooSmall = -1038,
		JET_wrnSeekNotEqual = 1039,
		JET_errTooManyColumns = -1040,
		JET_errContainerNotEmpty = -1043,
		JET_errInvalidFilename = -1044,
		JET_errInvalidBookmark = -1045,
		JET_errColumnInUse = -1046,
		JET_errInvalidBufferSize = -1047,
		JET_errColumnNotUpdatable = -1048,
		JET_errIndexInUse = -1051,
		JET_errLinkNotSupported = -1052,
		JET_errNullKeyDisallowed = -1053,
		JET_errNotInTransaction = -1054,
		/// <summary>
		/// No extended error information
		/// </summary>
		JET_wrnNoErrorInfo = 1055,
		JET_wrnNoIdleActivity = 1058,
		JET_errTooManyActiveUsers = -1059,
		JET_errInvalidCountry = -1061,
		JET_errInvalidLanguageId = -1062,
		JET_errInvalidCodePage = -1063,
		JET_errInvalidLCMapStringFlags = -1064,
		JET_errVersionStoreEntryTooBig = -1065,
		/// <summary>
		/// Version store out of memory and the cleanup attempt did not complete
		/// </summary>
		JET_errVersionStoreOutOfMemoryAndCleanupTimedOut = -1066,
		JET_wrnNoWriteLock = 1067,
		JET_wrnColumnSetNull = 1068,
		JET_errVersionStoreOutOfMemory = -1069,
		JET_errCannotIndex = -1071,
		JET_errRecordNotDeleted = -1072,
		JET_errTooManyMempoolEntries = -1073,
		JET_errOutOfObjectIDs = -1074,
		JET_errOutOfLongValueIDs = -1075,
		JET_errOutOfAutoincrementValues = -1076,
		JET_errOutOfDbtimeValues = -1077,
		JET_errOutOfSequentialIndexValues = -1078,
		JET_errRunningInOneInstanceMode = -1080,
		JET_errRunningInMultiInstanceMode = -1081,
		JET_errSystemParamsAlreadySet = -1082,
		JET_errSystemPathInUse = -1083,
		JET_errLogFilePathInUse = -1084,
		JET_errTempPathInUse = -1085,
		JET_errInstanceNameInUse = -1086,
		JET_errInstanceUnavailable = -1090,
		JET_errDatabaseUnavailable = -1091,
		JET_errInstanceUnavailableDueToFatalLogDiskFull = -1092,
		JET_errOutOfSessions = -1101,
		JET_errWriteConflict = -1102,
		JET_errTransTooDeep = -1103,
		JET_errInvalidSesid = -1104,
		JET_errWriteConflictPrimaryIndex = -1105,
		JET_errInTransaction = -1108,
		JET_errRollbackRequired = -1109,
		JET_errTransReadOnly = -1110,
		JET_errSessionWriteConflict = -1111,
		/// <summary>
		/// record would be too big in an older database format.
		/// </summary>
		JET_errRecordTooBigForBackwardCompatibility = -1112,
		JET_errCannotMaterializeForwardOnlySort = -1113,
		/// <summary>
		/// Sesid/Tableid mismatch
		/// </summary>
		JET_errSesidTableIdMismatch = -1114,
		JET_errInvalidInstance = -1115,
		JET_errDirtyShutdown = -1116,
		JET_errDatabaseDuplicate = -1201,
		JET_errDatabaseInUse = -1202,
		JET_errDatabaseNotFound = -1203,
		JET_errDatabaseInvalidName = -1204,
		JET_errDatabaseInvalidPages = -1205,
		JET_errDatabaseCorrupted = -1206,
		JET_errDatabaseLocked = -1207,
		JET_errCannotDisableVersioning = -1208,
		JET_errInvalidDatabaseVersion = -1209,
		JET_errDatabase200Format = -1210,
		JET_errDatabase400Format = -1211,
		JET_errDatabase500Format = -1212,
		JET_errPageSizeMismatch = -1213,
		JET_errTooManyInstances = -1214,
		JET_errDatabaseSharingViolation = -1215,
		JET_errAttachedDatabaseMismatch = -1216,
		JET_errDatabaseInvalidPath = -1217,
		JET_errDatabaseIdInUse = -1218,
		JET_errForceDetachNotAllowed = -1219,
		JET_errCatalogCorrupted = -1220,
		/// <summary>
		/// The database was partially attached.  Recovery must be run to finish the attach operation.
		/// </summary>
		JET_errPartiallyAttachedDB = -1221,
		JET_errDatabaseSignInUse = -1222,
		JET_errDatabaseCorruptedNoRepair = -1224,
		JET_errInvalidCreateDbVersion = -1225,
		JET_wrnTableEmpty = 1301,
		JET_errTableLocked = -1302,
		JET_errTableDuplicate = -1303,
		JET_errTableInUse = -1304,
		JET_errObjectNotFound = -1305,
		JET_errDensityInvalid = -1307,
		JET_errTableNotEmpty = -1308,
		JET_errInvalidTableId = -1310,
		JET_errTooManyOpenTables = -1311,
		JET_errIllegalOperation = -1312,
		JET_errTooManyOpenTablesAndCleanupTimedOut = -1313,
		JET_errObjectDuplicate = -1314,
		JET_errInvalidObject = -1316,
		JET_errCannotDeleteTempTable = -1317,
		JET_errCannotDeleteSystemTable = -1318,
		JET_errCannotDeleteTemplateTable = -1319,
		JET_errExclusiveTableLockRequired = -1322,
		JET_errFixedDDL = -1323,
		JET_errFixedInheritedDDL = -1324,
		JET_errCannotNestDDL = -1325,
		JET_errDDLNotInheritable = -1326,
		JET_wrnTableInUseBySystem = 1327,
		JET_errInvalidSettings = -1328,
		JET_errClientRequestToStopJetService = -1329,
		JET_errCannotAddFixedVarColumnToDerivedTable = -1330,
		JET_errIndexCantBuild = -1401,
		JET_errIndexHasPrimary = -1402,
		JET_errIndexDuplicate = -1403,
		JET_errIndexNotFound = -1404,
		JET_errIndexMustStay = -1405,
		JET_errIndexInvalidDef = -1406,
		JET_errInvalidCreateIndex = -1409,
		JET_errTooManyOpenIndexes = -1410,
		JET_errMultiValuedIndexViolation = -1411,
		JET_errIndexBuildCorrupted = -1412,
		/// <summary>
		/// Primary index is corrupted
		/// </summary>
		JET_errPrimaryIndexCorrupted = -1413,
		/// <summary>
		/// Secondary index is corrupted
		/// </summary>
		JET_errSecondaryIndexCorrupted = -1414,
		/// <summary>
		/// Corrupted index was deleted during database recovery
		/// </summary>
		JET_wrnCorruptIndexDeleted = 1415,
		JET_errInvalidIndexId = -1416,
		JET_errIndexTuplesSecondaryIndexOnly = -1430,
		JET_errIndexTuplesTooManyColumns = -1431,
		/// <summary>
		/// Alias kept for old code; it equals JET_errIndexTuplesTooManyColumns.
		/// </summary>
		[Obsolete]
		JET_errIndexTuplesOneColumnOnly = JET_errIndexTuplesTooManyColumns,
		JET_errIndexTuplesNonUniqueOnly = -1432,
		JET_errIndexTuplesTextBinaryColumnsOnly = -1433,
		/// <summary>
		/// Alias kept for old code; it equals JET_errIndexTuplesTextBinaryColumnsOnly.
		/// </summary>
		[Obsolete]
		JET_errIndexTuplesTextColumnsOnly = JET_errIndexTuplesTextBinaryColumnsOnly,
		JET_errIndexTuplesVarSegMacNotAllowed = -1434,
		JET_errIndexTuplesInvalidLimits = -1435,
		JET_errIndexTuplesCannotRetrieveFromIndex = -1436,
		JET_errIndexTuplesKeyTooSmall = -1437,
		JET_errColumnLong = -1501,
		JET_errColumnNoChunk = -1502,
		JET_errColumnDoesNotFit = -1503,
		/// <summary>
		/// Duplicate of JET_errColumnIllegalNull at -1504.
		/// </summary>
		JET_errNullInvalid = -1504,
		JET_errColumnIndexed = -1505,
		JET_errColumnTooBig = -1506,
		JET_errColumnNotFound = -1507,
		JET_errColumnDuplicate = -1508,
		JET_errMultiValuedColumnMustBeTagged = -1509,
		JET_errColumnRedundant = -1510,
		JET_errInvalidColumnType = -1511,
		JET_wrnColumnMaxTruncated = 1512,
		JET_errTaggedNotNULL = -1514,
		JET_errNoCurrentIndex = -1515,
		JET_errKeyIsMade = -1516,
		JET_errBadColumnId = -1517,
		JET_errBadItagSequence = -1518,
		JET_errColumnInRelationship = -1519,
		JET_wrnCopyLongValue = 1520,
		JET_errCannotBeTagged = -1521,
		JET_errDefaultValueTooBig = -1524,
		JET_errMultiValuedDuplicate = -1525,
		JET_errLVCorrupted = -1526,
		JET_errMultiValuedDuplicateAfterTruncation = -1528,
		JET_errDerivedColumnCorruption = -1529,
		JET_errInvalidPlaceholderColumn = -1530,
		JET_wrnColumnSkipped = 1531,
		JET_wrnColumnNotLocal = 1532,
		JET_wrnColumnMoreTags = 1533,
		JET_wrnColumnTruncated = 1534,
		JET_wrnColumnPresent = 1535,
		JET_wrnColumnSingleValue = 1536,
		JET_wrnColumnDefault = 1537,
		JET_errColumnCannotBeCompressed = -1538,
		JET_wrnColumnNotInRecord = 1539,
		JET_errRecordNotFound = -1601,
		JET_errRecordNoCopy = -1602,
		JET_errNoCurrentRecord = -1603,
		JET_errRecordPrimaryChanged = -1604,
		JET_errKeyDuplicate = -1605,
		JET_errAlreadyPrepared = -1607,
		JET_errKeyNotMade = -1608,
		JET_errUpdateNotPrepared = -1609,
		JET_wrnDataHasChanged = 1610,
		JET_errDataHasChanged = -1611,
		JET_wrnKeyChanged = 1618,
		JET_errLanguageNotSupported = -1619,
		JET_errDecompressionFailed = -1620,
		JET_errTooManySorts = -1701,
		JET_errInvalidOnSort = -1702,
		JET_errTempFileOpenError = -1803,
		JET_errTooManyAttachedDatabases = -1805,
		JET_errDiskFull = -1808,
		JET_errPermissionDenied = -1809,
		JET_errFileNotFound = -1811,
		JET_errFileInvalidType = -1812,
		JET_wrnFileOpenReadOnly = 1813,
		/// <summary>
		/// Operation not allowed after initialization.
		/// </summary>
		JET_errAfterInitialization = -1850,
		JET_errLogCorrupted = -1852,
		/// <summary>
		/// Invalid operation.
		/// </summary>
		JET_errInvalidOperation = -1906,
		JET_errAccessDenied = -1907,
		JET_wrnIdleFull = 1908,
		JET_errTooManySplits = -1909,
		JET_errSessionSharingViolation = -1910,
		JET_errEntryPointNotFound = -1911,
		/// <summary>
		/// specified session already has a session context set.
		/// </summary>
		JET_errSessionContextAlreadySet = -1912,
		/// <summary>
		/// the session context was not set by the current thread.
		/// </summary>
		JET_errSessionContextNotSetByThisThread = -1913,
		JET_errSessionInUse = -1914,
		JET_errRecordFormatConversionFailed = -1915,
		JET_errOneDatabasePerSession = -1916,
		JET_errRollbackError = -1917,
		JET_wrnDefragAlreadyRunning = 2000,
		JET_wrnDefragNotRunning = 2001,
		/// <summary>
		/// External callback type not registered
		/// </summary>
		JET_wrnCallbackNotRegistered = 2100,
		JET_errCallbackFailed = -2101,
		JET_errCallbackNotResolved = -2102,
		JET_errSpaceHintsInvalid = -2103,
		JET_errOSSnapshotInvalidSequence = -2401,
		JET_errOSSnapshotTimeOut = -2402,
		JET_errOSSnapshotNotAllowed = -2403,
		JET_errOSSnapshotInvalidSnapId = -2404,
		JET_errLSCallbackNotSpecified = -3000,
		JET_errLSAlreadySet = -3001,
		JET_errLSNotSet = -3002,
		JET_errFileIOSparse = -4000,
		JET_errFileIOBeyondEOF = -4001,
		JET_errFileIOAbort = -4002,
		JET_errFileIORetry = -4003,
		JET_errFileIOFail = -4004,
		JET_errFileCompressed = -4005
	}
}
