namespace ArtOfTest.Common
{
    public static class VersionConstants
    {
        /// <summary>
        /// This is the build version text for the product.
        /// </summary>
        public const string FrameworkVersion = "2010.3.1615.0";

        public const string ProductTitle = "WebAii Testing Framework";
        public const string ProductDescription = "";
        public const string ProductCopyright = "Copyright © Telerik, Inc. 2008-2010";
        public const string ProductTrademark = "Telerik® is a registered trademark of Telerik Corporation. WebAii(TM) is a trademark of Telerik Corporation.";
        public const string Company = "Telerik, Inc.";
    }
}
