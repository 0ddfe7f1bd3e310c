namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Oracle: the data source names the database service, so the database argument is ignored; with integrated security the user is the operating system login (User Id=/).
    /// </summary>
    internal class OracleConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"Data Source={0};User Id=/;{2}";

        private const string csStandardSecurity = @"Data Source={0};User Id={2};Password={3};{4}";

        // The database ({1}) has no place in them.

        #endregion Fields

        #region Constructors

        public OracleConnectionStringProvider()
            : base(csIntegratedSecurity, csStandardSecurity)
        {
        }

        #endregion Constructors
    }
}
