namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// SQL Anywhere.
    /// </summary>
    internal class SqlAnywhereConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"Host={0};DatabaseName={1};Integrated=True;{2}";

        private const string csStandardSecurity = @"Host={0};DatabaseName={1};UserID={2};Password={3};{4}";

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
