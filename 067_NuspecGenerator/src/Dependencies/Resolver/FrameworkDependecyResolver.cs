/*
 * Lists referenced assemblies that count as framework assemblies. It takes every reference of the
 * resolved assembly, then removes those whose name contains a fixed substring and those named in
 * the additional list. Each remaining reference becomes an entry carrying the framework version
 * passed to the constructor. The query reads GetDependentAssemblies several times, and the filters
 * only run when the loop enumerates them.
 */
using System;
using Mono.Cecil;

using System.Collections.Generic;
using System.Linq;

using NuspecGenerator.Dependencies.Framework;

namespace NuspecGenerator.Dependencies.Resolver
{
    internal class FrameworkDependecyResolver
    {
        private readonly IDependecyResolver dependencyResolver;
        private readonly IEnumerable<string> additionalPackages;
        private readonly string FrameworkVersion;
        public FrameworkDependecyResolver(IDependecyResolver dependencyResolver, IEnumerable<string> additionalPackages, string FrameworkVersion)
        {
            this.additionalPackages = additionalPackages;
            this.dependencyResolver = dependencyResolver;
            this.FrameworkVersion = FrameworkVersion;
        }

        public List<IFrameworkAssembly> GetFrameworkDepencies()
        {
            var assembliesReferences = this.dependencyResolver.GetDependentAssemblies();

            var otherDependencies = assembliesReferences.Where(
              a => this.additionalPackages.Contains(a.Name));

            var telerikDependecies = assembliesReferences.Where(
                a => a.Name.Contains("Telerik"));

            List<IFrameworkAssembly> frameworkDependencies = new List<IFrameworkAssembly>();

            // Except uses each item's default equality and also drops repeats, so every remaining
            // reference is listed once.
            var realFrameworkAssemblies = assembliesReferences.Except(telerikDependecies).Except(otherDependencies);

            foreach (var frameworkAssembly in realFrameworkAssemblies)
            {
                // The entry's version is the framework version string, such as "net40", not the
                // referenced assembly's own version.
                var nugetAssembly = new FrameworkAssembly(frameworkAssembly.Name, FrameworkVersion);

                frameworkDependencies.Add(nugetAssembly);
            }

            return frameworkDependencies;
        }
    }
}
