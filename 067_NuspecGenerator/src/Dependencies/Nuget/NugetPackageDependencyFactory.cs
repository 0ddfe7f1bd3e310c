/*
 * Chooses which dependency type to build for a referenced assembly name. Names on the additional
 * list use the reference's version. Other names are looked up as DLLs in the root directory, and
 * that file's product name and version decide the rest.
 */
namespace NuspecGenerator.Dependencies.Nuget
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class NugetPackageDependencyFactory
    {
        private string rootDir;
        private IEnumerable<string> additional;
        

        public NugetPackageDependencyFactory(string rootDir, IEnumerable<string> additional)
        {
            this.rootDir = rootDir;
            this.additional = additional;

        }

        public INugetPackageDependency Create(string name, Version version, string framework)
        {
            // Exact, case-sensitive name match against the list. A match never touches the file
            // system.
            if (additional.Contains(name))
            {
                return new AdditionalNugetPackageDependency(name, version, framework);
            }

            string fileName = name + ".dll";

           

            // The DLL must be named after the reference and sit directly in rootDir. For example,
            // "Foo" is read from rootDir\Foo.dll.
            var versionRetriever = new VersionRetriever(Path.Combine(this.rootDir, fileName));

            // Ordinal, case-sensitive substring test on the product name. Any other product name
            // falls through to the default type.
            if (versionRetriever.GetProductName().Contains("Progress® Telerik® Document Processing"))
                return new DocumentProcessingNugetPackageDependency(name, VersionHelpers.GetExactVersionString(versionRetriever.GetVersion()), framework);

            return new NugetPackageDependency(name, VersionHelpers.GetExactVersionString(versionRetriever.GetVersion()), framework);
        }
    }
}
