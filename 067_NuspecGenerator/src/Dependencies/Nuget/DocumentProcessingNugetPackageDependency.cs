/*
 * Package dependency used when the referenced DLL's product name matches a fixed substring. It
 * stores the version and framework as given and appends its own literal suffix to the id.
 */
namespace NuspecGenerator.Dependencies.Nuget
{
    public class DocumentProcessingNugetPackageDependency : INugetPackageDependency
    {
        private const string IdSuffixString = ".for.$DocumentProcesingPartialID$";
        private readonly string id;

        public DocumentProcessingNugetPackageDependency(string id, string version, string framework)
        {
            this.id = id;
            this.Version = version;
            this.Framework = framework;
        }

        public virtual string ID
        {
            get
            {
                // The suffix is appended literally: id "Foo.Pdf" yields
                // "Foo.Pdf.for.$DocumentProcesingPartialID$".
                return string.Format("{0}{1}", id, IdSuffixString);
            }
        }

        public string Version { get; private set; }

        public string Framework { get; private set; }
    }
}
