namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Oracle: the data source names the database service, so the database argument is ignored; with integrated security the user is the operating system login (User Id=/).
    /// </summary>
    internal class OracleConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"Data Source={0};User Id=/;{1}";

        private const string csStandardSecurity = @"Data Source={0};User Id={1};Password={2};{3}";

        #endregion Fields

        #region Methods

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return string.Format(csIntegratedSecurity,
                                    server,
                                    connectionParams);

        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return string.Format(csStandardSecurity,
                                    server,
                                    user,
                                    password,
                                    connectionParams);

        }

        #endregion Methods
    }
}
