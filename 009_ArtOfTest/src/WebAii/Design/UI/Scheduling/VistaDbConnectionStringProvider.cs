namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Builds VistaDB connection strings from a data source and optional password; database and
    /// user are accepted for the base signature but never used.
    /// </summary>
    internal class VistaDbConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        // DataSource, extra parameters.
        private const string csIntegratedSecurity = @"Data Source={0};{1}";

        // DataSource, password, extra parameters.
        private const string csStandardSecurity = @"Data Source={0};Password={1};{2}";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Creates the connection string for integrated security
        /// </summary>
        /// <param name="server"></param>
        /// <param name="database"></param>
        /// <param name="connectionParams"></param>
        /// <returns></returns>
        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            // Example: server "C:\db\x.vdb" and params "Open Mode=Shared" give "Data
            // Source=C:\db\x.vdb;Open Mode=Shared".
            return string.Format(csIntegratedSecurity,
                                    server,
                                    connectionParams);

        }

        /// <summary>
        /// Creates the conection string for standard security
        /// </summary>
        /// <param name="server"></param>
        /// <param name="database"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="connectionParams"></param>
        /// <returns></returns>
        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            // Only the password goes into the string; the user name has no slot in the format.
            return string.Format(csStandardSecurity,
                                    server,
                                    password,
                                    connectionParams);

        }

        #endregion Methods
    }
}
