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

        #region Constructors

        public SqlAnywhereConnectionStringProvider()
            : base(csIntegratedSecurity, csStandardSecurity)
        {
        }

        #endregion Constructors
    }
}
