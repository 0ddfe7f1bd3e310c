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

        #region Constructors

        public FirebirdConnectionStringProvider()
            : base(csIntegratedSecurity, csStandardSecurity)
        {
        }

        #endregion Constructors
    }
}
