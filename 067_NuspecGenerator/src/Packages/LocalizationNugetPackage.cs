/*
 * Package for the resource assemblies of one relative directory, which also becomes the package
 * language. After the base constructor runs, InitPackage replaces ID, FormattedID, Title,
 * FormattedTitle and Language with values built from the id and that directory.
 */
using System.Collections.Generic;
using NuspecGenerator.Dependencies.Resolver;

namespace NuspecGenerator.Packages
{
    internal class LocalizationNugetPackage : NugetPackage
    {
        private const string IdSuffixString = ".for.$PartialID$";
        private const string TitleSuffixString = " for $PartialTitle$";

        public LocalizationNugetPackage(string id, string assemblyPath, string rootDirectory, List<string> NuspecFiles, string relativeDirectory, IMetadata metadata, IEnumerable<string> additionalPackages,string description,string iconUrl)
            : base(id, assemblyPath, rootDirectory, NuspecFiles, relativeDirectory, metadata, additionalPackages,description,iconUrl)
        {
            InitPackage(id, relativeDirectory);
        }

        protected override IPackageDependecyResolver CreatePackageDependecyResolver()
        {
            return new LocalizationPackageDependecyResolver(this.ID.Replace(".resources",""),this.Version);
        }

        /// <summary>
        /// Example: id A.B.resources with directory de gives ID A.B.de, FormattedID
        /// A.B.for.$PartialID$.de, Title A B, FormattedTitle A B for $PartialTitle$ de, and
        /// Language de.
        /// </summary>
        private void InitPackage(string id,string relativeDirectory)
        {
            ID = id.Replace("resources", relativeDirectory);
            string assemblyName = id.Replace(".resources", "");
            FormattedID = string.Format("{0}{1}.{2}", assemblyName, IdSuffixString, relativeDirectory);
            Title = assemblyName.Replace(".", " ");
            FormattedTitle = string.Format("{0}{1} {2}", Title, TitleSuffixString, relativeDirectory);       
            Language = relativeDirectory;     
        }


    }



}
