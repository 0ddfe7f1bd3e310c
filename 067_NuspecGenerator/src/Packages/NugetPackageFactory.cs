/*
 * Builds the package object for one assembly path. It derives the id from the file name and the
 * relative directory from the path under the root. A localization package is chosen only when the
 * id ends with "resources" and the assembly sits in a subdirectory of the root; every other case
 * gives a plain NugetPackage.
 */
using System.Collections.Generic;

namespace NuspecGenerator.Packages
{
    public class NugetPackageFactory
    {
        private const string IdSuffixString = ".for.$PartialID$";
        private const string TitleSuffixString = " for $PartialTitle$";

        private IFileSystemHelpers fileSystemHelpers;

        public NugetPackageFactory(IFileSystemHelpers fileSystemHelpers)
        {
            this.fileSystemHelpers = fileSystemHelpers;
        }
        
        public INugetPackage Create(string assemblyPath, string rootDirectory, List<string> NuspecFiles, IMetadata metadata, IEnumerable<string> additionalPackages, string description, string iconUrl)
        {
            // The directory of the assembly relative to the root. For an assembly directly in the
            // root it is expected to be empty, which blocks the localization branch.
            var relativeDirectory = this.fileSystemHelpers.MakeRelativePath(rootDirectory, assemblyPath);
            relativeDirectory = this.fileSystemHelpers.GetDirectoryName(relativeDirectory);

            // The id is the file name without its extension, so "Foo.resources.dll" gives
            // "Foo.resources".
            var id = this.fileSystemHelpers.GetFileNameWithoutExtension(assemblyPath);

            // EndsWith here is case-sensitive. For example, "Foo.resources" under "de" takes this
            // branch, but "Foo.resources" in the root itself does not.
            if (id.EndsWith("resources") && !string.IsNullOrEmpty(relativeDirectory))
            {
                var packageObj = new LocalizationNugetPackage(id,
                    assemblyPath,
                    rootDirectory,
                    NuspecFiles,
                    relativeDirectory,
                    metadata,
                    additionalPackages,
                    description,
                    iconUrl);

                return packageObj;
            }
            else
            {
                var packageObj = new NugetPackage(id,
                   assemblyPath,
                   rootDirectory,
                   NuspecFiles,
                   relativeDirectory,
                   metadata,
                   additionalPackages,
                   description,
                   iconUrl);

                return packageObj;
            }
        }

    }
}
