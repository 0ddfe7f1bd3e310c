namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// MySQL.
    /// </summary>
    internal class MySqlConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"Server={0};Database={1};IntegratedSecurity=yes;{2}";

        private const string csStandardSecurity = @"Server={0};Database={1};Uid={2};Pwd={3};{4}";

        #endregion Fields

        #region Methods

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return string.Format(csIntegratedSecurity,
                                    server,
                                    database,
                                    connectionParams);

        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return string.Format(csStandardSecurity,
                                    server,
                                    database,
                                    user,
                                    password,
                                    connectionParams);

        }

        #endregion Methods
    }
}
