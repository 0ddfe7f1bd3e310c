namespace Telerik.WebUITestStudio.Scheduling.Data
{
    /// <summary>
    /// Database kinds a scheduling database can be created on; the configuration service receives
    /// the number of one of them, in the order the scheduling UI lists them.
    /// </summary>
    public enum DataBases
    {
        MSSQL,
        Oracle,
        MySQL,
        SqlAnywhere,
        Firebird,
        Azure,
        SqlCe,
        VistaBd,
        SQLite
    }
}
