/*
 * Immutable package metadata that NugetPackageFormatter writes into the nuspec's authors, owners,
 * URL and license-flag elements. Every property is set only in the constructor, and all setters
 * are private.
 */
namespace NuspecGenerator.Packages
{

    internal class Metadata : IMetadata
    {
        public Metadata(string projectUrl,string licenseUrl,string description, string author, string owner, string frameworkVersion, bool requireLicenseAcceptance)
        {
            this.ProjectUrl = projectUrl;
            this.LicenseUrl = licenseUrl;
            this.Author = author;
            this.Owner = owner;
            this.FrameworkVersion = frameworkVersion;
            this.RequireLicenseAcceptance = requireLicenseAcceptance;
        }
        
        /// <summary>
        /// Written unchanged into projectUrl. LicenseUrl, Author and Owner fill licenseUrl, authors
        /// and owners the same way.
        /// </summary>
        public string ProjectUrl
        {
            get;
            private set;
        }

        public string LicenseUrl
        {
            get;
            private set;
        }

        public string Author
        {
            get;
            private set;
        }

        public string Owner
        {
            get;
            private set;
        }

        public string FrameworkVersion
        {
            get;
            private set;
        }

        public bool RequireLicenseAcceptance
        {
            get;
            private set;
        }
    }


}
