namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// These values are used in conjunction with JetGetTableInfo and determine what sort of information should be retrieved.  The
    /// actual form of the result will vary.  MSDN:
    /// https://msdn.microsoft.com/en-us/library/gg269301.aspx
    /// </summary>
    public enum JetTableInfoLevel : uint
    {
        /// <summary>
        /// Values are implicit and sequential from zero, so the declaration order defines the
        /// native info level; inserting or reordering members changes what is requested.
        /// </summary>
        JET_TblInfo,

        JET_TblInfoName,

        JET_TblInfoDbid,

        JET_TblInfoMostMany,

        JET_TblInfoRvt,

        JET_TblInfoOLC,

        JET_TblInfoResetOLC,

        JET_TblInfoSpaceUsage,

        JET_TblInfoDumpTable,

        JET_TblInfoSpaceAlloc,

        JET_TblInfoSpaceOwned,

        JET_TblInfoSpaceAvailable,

        JET_TblInfoTemplateTableName,
    }
}
