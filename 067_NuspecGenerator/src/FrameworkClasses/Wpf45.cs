/*
 * WPF on .NET 4.5 target settings. It matches Wpf40 except for the moniker "net45", the output
 * directory and the subfolder name.
 */
using NuspecGenerator.Packages;

namespace NuspecGenerator.FrameworkClasses
{
    public class Wpf45 : BaseTargetFramework
    {
        /// <summary>
        /// Null until a caller assigns it through AssembliesPath.
        /// </summary>
        private string assembliesPath;
     

        public override string FrameworkVersion
        {
            get { return "net45"; }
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
            get { return "http://www.vendor.example/products/wpf/overview.aspx"; }
        }

        public override string LicenseUrl
        {
            get { return "http://www.vendor.example/purchase/license-agreement/wpf.aspx"; }
        }

        public override string Description
        {
            get { return "UI for WPF is an enterprise-ready development suite of over 110+ UI controls for creating engaging, interactive user experiences for Windows desktop applications."; }
        }

        public override string OutputDirectory
        {
            // A relative path, resolved against the current working directory.
            get { return @".\Nuspecs\WPF45"; }
        }

        public override string SubFolder
        {
            get { return "WPF45"; }
        }
    }
}
