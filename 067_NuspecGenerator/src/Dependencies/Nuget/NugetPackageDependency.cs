/*
 * Default package dependency. It stores the version and framework as given, and its ID appends a
 * literal suffix to the stored id.
 */
namespace NuspecGenerator.Dependencies.Nuget
{
    internal class NugetPackageDependency : INugetPackageDependency
    {
        private const string IdSuffixString = ".for.$PartialID$";
        private readonly string id;

        public NugetPackageDependency(string id, string version, string framework)
        {
            this.id = id;
            this.Version = version;
            this.Framework = framework;
        }

        /// <summary>
        /// Virtual so that a subclass can replace the id. Here, id "Foo" yields
        /// "Foo.for.$PartialID$".
        /// </summary>
        public virtual string ID
        {
            get
            {
                return string.Format("{0}{1}", id, IdSuffixString);
            }
        }

        public string Version { get; private set; }

        public string Framework { get; private set; }
    }
}
