namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Builds SQL CE connection strings; the server argument is the data source (file path) and the
    /// database and user arguments are ignored.
    /// </summary>
    internal class SqlCeConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        // DataSource, extra parameters.
        private const string csIntegratedSecurity = @"Data Source={0};Persist Security Info=False;{1}";

        // DataSource, password, extra parameters.
        private const string csStandardSecurity = @"Data Source={0};Password={1};Persist Security Info=True;{2}";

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
            // Extra parameters are appended verbatim after the trailing semicolon, so an empty
            // connectionParams leaves the string ending in ";".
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
            // Persist Security Info is True here, so the password stays readable from the
            // connection string after it is opened.
            return string.Format(csStandardSecurity,
                                    server,
                                    password,
                                    connectionParams);

        }

        #endregion Methods
    }
}
