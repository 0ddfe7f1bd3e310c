/*
 * Builds SQLite connection strings by filling two fixed templates. Only the data source, an
 * optional password and any extra parameters reach the result.
 */
namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    internal class SQLiteConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        // DataSource, extra parameters.
        private const string csIntegratedSecurity = @"Data Source={0};{1}";

        // DataSource, password, extra parameters.
        private const string csStandardSecurity = @"Data Source={0};Password={1};{2}";

        #endregion Fields

        #region Methods

        /// <summary>
        /// The database argument is ignored. For example, server "C:\s.db" with params
        /// "Cache=Shared;" gives "Data Source=C:\s.db;Cache=Shared;".
        /// </summary>
        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return string.Format(csIntegratedSecurity,
                                    server,
                                    connectionParams);

        }

        /// <summary>
        /// The user and database are ignored, and the password is inserted without escaping, so a
        /// ';' in it would split the string.
        /// </summary>
        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return string.Format(csStandardSecurity,
                                    server,
                                    password,
                                    connectionParams);

        }

        #endregion Methods
    }
}
