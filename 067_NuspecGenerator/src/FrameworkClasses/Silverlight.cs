/*
 * Silverlight 5 target settings. All values are constants except AssembliesPath, which callers set
 * and read. Its moniker "sl5" becomes the default framework version in GetMetadata.
 */
using NuspecGenerator.Packages;

namespace NuspecGenerator.FrameworkClasses
{
    public class Silverlight : BaseTargetFramework
    {
        /// <summary>
        /// Null until a caller assigns it, since nothing here initializes it.
        /// </summary>
        private string assembliesPath;
     

        public override string FrameworkVersion
        {
            get { return "sl5"; }
        }

        public override string AssembliesPath
        {
            get
            {
                return this.assembliesPath;
            }

            set
            {
                this.assembliesPath = value;
            }
        }

        public override string ProjectUrl
        {
            get { return "http://www.vendor.example/products/silverlight/overview.aspx"; }
        }

        public override string LicenseUrl
        {
            get { return "http://www.vendor.example/purchase/license-agreement/silverlight.aspx"; }
        }

        public override string Description
        {
            get { return "UI for Silverlight is a line-of-business-ready development suite of over 110+ UI controls for creating engaging, interactive user experiences for Web and Desktop."; }
        }



        public override string OutputDirectory
        {
            // A relative Windows path, so it resolves against the process's current working
            // directory.
            get { return @".\Nuspecs\SL5"; }
        }

        public override string SubFolder
        {
            get { return "Silverlight"; }
        }
    }
}
