/*
 * Describes one package and resolves its dependencies during construction. The constructor stores
 * its inputs, derives the title and suffixed id and title from the id, then walks the given files
 * in order. For each file it points the lazy assembly resolver at that file, asks it for the
 * file's target framework, and appends both package dependencies and framework assemblies to
 * shared lists. Entries from several files accumulate without removing duplicates. Version is read
 * lazily from AssemblyPath, not from the per-file paths.
 */
using NuspecGenerator.Dependencies.Framework;
using NuspecGenerator.Dependencies.Nuget;
using NuspecGenerator.Dependencies.Resolver;
using System.Collections.Generic;
using System.Diagnostics;

namespace NuspecGenerator.Packages
{
    internal class NugetPackage : INugetPackage
    {
        /// <summary>
        /// Cached Mono.Cecil resolver for the current NuspecAssemblyPath. ResolveDepencies clears
        /// it so each file gets a fresh one.
        /// </summary>
        private IDependecyResolver dependecyResolver;
        private IEnumerable<string> additionalPackages;

        /// <summary>
        /// These suffixes are appended literally to the id and title in InitPackage.
        /// </summary>
        private const string IdSuffixString = ".for.$PartialID$";
        private const string TitleSuffixString = " for $PartialTitle$";

        private string version;

        public NugetPackage(string id,
                            string assemblyPath,
                            string rootDirectory,
                            List<string> NuspecFiles,
                            string relativeDirectory,
                            IMetadata metadata,
                            IEnumerable<string> additionalPackages,
                            string description,
                            string iconUrl)
        {
            this.ID = id;
            this.AssemblyPath = assemblyPath;
            this.RootDirectory = rootDirectory;
            this.NuspecFiles = NuspecFiles;
            this.RelativeDirectory = relativeDirectory;
            this.Metadata = metadata;
            this.additionalPackages = additionalPackages;
            this.Description = description;
            this.IconUrl = iconUrl;

            // Order matters: the title fields come first, and dependency resolution runs last,
            // once every path and list field is set.
            this.InitPackage(id);
            this.ResolveDepencies();
        }

        public List<IFrameworkAssembly> FrameworkAssemblies { get; private set; }
        public List<INugetPackageDependency> PackageDependencies { get; private set; }

        public string ID { get; set; }
        public string Title { get; set; }
        public string Description { get; private set; }

        public string IconUrl { get; private set; }

        public string AssemblyPath { get; private set; }
        public string RootDirectory { get; private set; }
        public List<string> NuspecFiles { get; private set; }
        public string NuspecAssemblyPath { get; private set; }
        public string RelativeDirectory { get; private set; }
        public IMetadata Metadata { get; private set; }

        public string Language { get; set; }

        public string FormattedID { get; set; }
        public string FormattedTitle { get; set; }

        private string GetVersionString(string nugetAssemblyPath)
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(nugetAssemblyPath);
            string productName = fileVersionInfo.ProductName; 

            var versionRetriever = new VersionRetriever(nugetAssemblyPath);
            // The version comes from VersionRetriever. The FileVersionInfo call above throws if
            // the file is missing.
            return versionRetriever.GetVersion();
        }

        public string Version
        {
            get
            {
                // Computed on first read and cached, so later file changes are not seen.
                if (this.version == null)
                {
                    this.version = this.GetVersionString(this.AssemblyPath);
                }

                return this.version;
            }
        }


        public IDependecyResolver DependecyResolver
        {
            get
            {
                // Built lazily from whatever NuspecAssemblyPath holds when it is first read. A
                // resolver assigned through the setter serves later reads until ResolveDepencies
                // resets the field.
                if (this.dependecyResolver == null)
                    this.dependecyResolver = new DependecyResolver(this.NuspecAssemblyPath);
                return this.dependecyResolver;
            }
            set { this.dependecyResolver = value; }
        }

        /// <summary>
        /// This virtual method is called from the constructor. An override therefore runs before
        /// any subclass constructor body, and fields set there are still unassigned.
        /// </summary>
        protected virtual IPackageDependecyResolver CreatePackageDependecyResolver()
        {
            return new PackageDependecyResolver(DependecyResolver, additionalPackages, RootDirectory);
        }

        private void InitPackage(string id)
        {
            // For example, id "Foo.Controls" gives the title "Foo Controls", FormattedID
            // "Foo.Controls.for.$PartialID$" and FormattedTitle "Foo Controls for $PartialTitle$".
            this.Title = id.Replace(".", " ");
            this.Language = "en-US";
            this.FormattedID = string.Format("{0}{1}", id, IdSuffixString);
            this.FormattedTitle = string.Format("{0}{1}", this.Title, TitleSuffixString);
        }

        private void ResolveDepencies()
        {
            this.FrameworkAssemblies = new List<IFrameworkAssembly>();
            this.PackageDependencies = new List<INugetPackageDependency>();

            // An empty list leaves both result lists empty, while a null list throws here.
            foreach (string nuspec in this.NuspecFiles)
            {
                this.NuspecAssemblyPath = nuspec;
                // Clearing the cache makes the next DependecyResolver read load the current file
                // rather than reuse the previous one.
                this.dependecyResolver = null;
                var versionRetriever = new VersionRetriever(nuspec);
                var frameworkVersion = versionRetriever.GetTargetVersion();
                // A new package resolver is created for each file, and it reads from
                // DependecyResolver, which is rebuilt from the current NuspecAssemblyPath.
                var dependencies = this.CreatePackageDependecyResolver().GetPackageDependencies(frameworkVersion);
                // AddRange appends, so dependencies from earlier files are kept and repeats are
                // not removed.
                this.PackageDependencies.AddRange(dependencies);

                // This uses the same resolver and framework string as the package dependencies
                // above, so both lists describe the same file.
                var frameworks = new Dependencies.Resolver.FrameworkDependecyResolver(DependecyResolver, this.additionalPackages, frameworkVersion).GetFrameworkDepencies();
                this.FrameworkAssemblies.AddRange(frameworks);
            }
        }



    }
}
