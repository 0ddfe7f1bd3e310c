/*
 * Base for per-framework package settings. Subclasses supply the framework moniker, URLs,
 * description, paths and folder names. The base fixes author, owner and license acceptance, and
 * GetMetadata bundles all of these into one metadata object.
 */
using NuspecGenerator.Packages;

namespace NuspecGenerator.FrameworkClasses
{
    public abstract class BaseTargetFramework
    {
        public abstract string FrameworkVersion { get; }
        public abstract string ProjectUrl { get; }
        public abstract string LicenseUrl { get; }
        public abstract string Description { get; }
        public abstract string AssembliesPath { get; set; }
        public abstract string OutputDirectory { get; }
        public abstract string SubFolder { get; }

        public string Author
        {
            get { return "Example Vendor"; }
        }

        public string Owner
        {
            get { return "Example Vendor"; }
        }

        public bool RequireLicenseAcceptance
        {
            get { return false; }
        }

        /// <summary>
        /// A non-empty argument overrides the subclass default. Wpf40 with "" gives "net40", while
        /// Wpf40 with "net45" gives "net45".
        /// </summary>
        public IMetadata GetMetadata(string assemblyFrameworkVersion)
        {
            string frameworkVersion = this.FrameworkVersion;

            if (!string.IsNullOrEmpty(assemblyFrameworkVersion))
            {
                frameworkVersion = assemblyFrameworkVersion;
            }

            return new Metadata(ProjectUrl, LicenseUrl, Description, Author, Owner, frameworkVersion, RequireLicenseAcceptance);
        }
    }
}
