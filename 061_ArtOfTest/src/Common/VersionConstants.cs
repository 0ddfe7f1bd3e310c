using System.Security;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Every member is a const, so its value is copied into each assembly that reads it when that
    /// assembly compiles. After a value changes here, dependent assemblies keep the old text until
    /// rebuilt, and version or branding details can then disagree between components.
    /// </summary>
    public static class VersionConstants
    {
        /// <summary>
        ///     Specifies the version of the framework for which this component has been compiled.
        /// </summary>
        public const string FrameworkVersion = "2013.2.1210.0";

        /// <summary>
        ///     Specifies the product title for this component.
        /// </summary>
        public const string ProductTitle = "Telerik Testing Framework";

        /// <summary>
        ///     Specifies the product description for this component.
        /// </summary>
        public const string ProductDescription = "";

        /// <summary>
        ///     Specifies the product copyright for this component.
        /// </summary>
        public const string ProductCopyright = "Copyright © Telerik Corp. 2008-2013";

        /// <summary>
        ///     Specifies the product trademark for this component.
        /// </summary>
        public const string ProductTrademark = "Telerik® is a registered trademark of Telerik Corporation.";
        /// <summary>
        ///     Specifies the company for this component.
        /// </summary>
        public const string Company = "Telerik Corp.";
    }
}
