/*
 * Turns an assembly's references into package dependencies. It selects references named in the
 * additional list, plus references whose name contains a fixed substring. Each selected reference
 * goes through the dependency factory with the requested framework, and the resulting list is
 * returned.
 */
using Mono.Cecil;
using NuspecGenerator.Dependencies.Nuget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NuspecGenerator.Dependencies.Resolver
{
    internal class PackageDependecyResolver : IPackageDependecyResolver
    {
        private readonly IDependecyResolver dependencyResolver;
        private readonly IEnumerable<string> additionalPackages;
        private readonly string rootDirectory;

        public PackageDependecyResolver(IDependecyResolver dependencyResolver, IEnumerable<string> additionalPackages, string rootDirectory)
        {
            this.additionalPackages = additionalPackages;
            this.dependencyResolver = dependencyResolver;
            this.rootDirectory = rootDirectory;
        }

        public IEnumerable<INugetPackageDependency> GetPackageDependencies(string framework)
        {
            var result = new List<INugetPackageDependency>();

            var assembliesReferences = this.dependencyResolver.GetDependentAssemblies();
            
            // Matches whole names exactly against the additional list.
            var otherDependencies = assembliesReferences.Where(
                a => this.additionalPackages.Contains(a.Name));

            // Case-sensitive substring test on the simple name.
            var telerikDependecies = assembliesReferences.Where(
                a => a.Name.Contains("Telerik"));

            var nugetDependencyFactory = new NugetPackageDependencyFactory(this.rootDirectory, this.additionalPackages);

            // Union yields the additional-list matches first, then the substring matches, and
            // lists a reference that matches both only once.
            foreach (var telerikAssembly in otherDependencies.Union(telerikDependecies))
            {
                // The reference's version is used only on the factory's additional-list branch.
                // The other branch reads the version from the DLL in the root directory.
                INugetPackageDependency nugetAssembly = nugetDependencyFactory.Create(telerikAssembly.Name, telerikAssembly.Version, framework);

                result.Add(nugetAssembly);
            }

            return result;
        }
    }
}
