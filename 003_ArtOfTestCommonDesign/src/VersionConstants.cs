namespace ArtOfTest.Common.Design
{
    #region Using Directives


    #endregion

    /// <summary>
    /// Provides constant expressions for version related information.
    /// </summary>
    public static class VersionConstants
    {
        #region  Static Fields 

        /// <summary>
        /// Designer and project versions are separate constants and differ.
        /// </summary>
        public const string DesignerVersion = "2011.1.502.0";

        public const string ProjectVersion = "2011.1.415.0";

        public const string ProductTitle = "Fabrikam Test Studio";

        /// <summary>
        /// Left empty, so no product description text is supplied.
        /// </summary>
        public const string ProductDescription = "";

        public const string ProductCopyright = "Copyright © Fabrikam Software 2008-2011";

        public const string ProductTrademark = "Fabrikam® is a registered trademark of Fabrikam Software. Fabrikam Test Studio(TM) is a trademark of Fabrikam Software.";

        public const string Company = "Fabrikam Software";

        #endregion
    }
}
