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

        #region Constructors

        public MySqlConnectionStringProvider()
            : base(csIntegratedSecurity, csStandardSecurity)
        {
        }

        #endregion Constructors
    }
}
