using System;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Builds the connection string of the scheduling database that DbConnectionStringBuilder creates.
    /// This class gives the SQL Server (MSSQL) form; the providers of the other databases derive from it
    /// and give their own forms: through the constructor where the arguments are the same, else by
    /// overriding the two overloads of CreateConnectionString.
    /// </summary>
    internal class AdoConnectionStringProvider
    {
        #region Fields

        // DataSource, database, extra parameters.
        private const string csIntegratedSecurity = @"Data Source={0};Initial Catalog={1};Integrated Security=True;{2}";

        // DataSource, database, user, password, extra parameters.
        private const string csStandardSecurity = @"Data Source={0};Initial Catalog={1};User ID={2};Password={3};{4}";

        private readonly string integratedSecurityFormat;

        private readonly string standardSecurityFormat;

        #endregion Fields

        #region Constructors

        public AdoConnectionStringProvider()
            : this(csIntegratedSecurity, csStandardSecurity)
        {
        }

        /// <summary>
        /// A provider whose forms take the same arguments as the SQL Server ones above.
        /// </summary>
        protected AdoConnectionStringProvider(string integratedSecurityFormat, string standardSecurityFormat)
        {
            this.integratedSecurityFormat = integratedSecurityFormat;
            this.standardSecurityFormat = standardSecurityFormat;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gives the connection string: with integrated security ("True", as the builder passes its check box's
        /// state) the user and password are left out.
        /// </summary>
        public string GetConnectionString(string server, string database, string user, string password, string integratedSecurity, string connectionParams)
        {
            if (bool.Parse(integratedSecurity))
            {
                return CreateConnectionString(server, database, connectionParams);
            }

            return CreateConnectionString(server, database, user, password, connectionParams);
        }

        protected virtual string CreateConnectionString(string server, string database, string connectionParams)
        {
            return string.Format(integratedSecurityFormat,
                                    server,
                                    database,
                                    connectionParams);
        }

        protected virtual string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return string.Format(standardSecurityFormat,
                                    server,
                                    database,
                                    user,
                                    password,
                                    connectionParams);
        }

        #endregion Methods
    }
}
