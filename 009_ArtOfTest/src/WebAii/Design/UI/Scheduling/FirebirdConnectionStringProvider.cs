namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Firebird: with integrated security the server takes the Windows login (no user or password).
    /// </summary>
    internal class FirebirdConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"DataSource={0};Database={1};{2}";

        private const string csStandardSecurity = @"DataSource={0};Database={1};User={2};Password={3};{4}";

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
