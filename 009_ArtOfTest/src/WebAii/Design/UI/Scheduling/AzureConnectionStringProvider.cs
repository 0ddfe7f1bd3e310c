namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// SQL Azure: the server is reached over TCP and the connection is encrypted.
    /// </summary>
    internal class AzureConnectionStringProvider : AdoConnectionStringProvider
    {
        #region Fields

        private const string csIntegratedSecurity = @"Server=tcp:{0};Database={1};Trusted_Connection=True;Encrypt=True;{2}";

        private const string csStandardSecurity = @"Server=tcp:{0};Database={1};User ID={2};Password={3};Trusted_Connection=False;Encrypt=True;{4}";

        #endregion Fields

        #region Constructors

        public AzureConnectionStringProvider()
            : base(csIntegratedSecurity, csStandardSecurity)
        {
        }

        #endregion Constructors
    }
}
