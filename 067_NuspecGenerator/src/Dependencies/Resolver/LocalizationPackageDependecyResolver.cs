/*
 * Produces exactly one package dependency, on the parent package, at a fixed version. It ignores
 * the assembly's references.
 */
using NuspecGenerator.Dependencies.Nuget;
using System.Collections.Generic;

namespace NuspecGenerator.Dependencies.Resolver
{
    internal class LocalizationPackageDependecyResolver : IPackageDependecyResolver
    {
        private readonly string parentId;
        private readonly string versionString;

        public LocalizationPackageDependecyResolver(string parentId, string versionString)
        {
            this.parentId = parentId;
            // The version is normalized once here, and every later call reuses the result.
            this.versionString = VersionHelpers.GetExactVersionString(versionString);
        }

        public IEnumerable<Nuget.INugetPackageDependency> GetPackageDependencies(string framework)
        {
            var dependencies = new List<INugetPackageDependency>
            {
                new NugetPackageDependency(parentId, versionString, framework)
            };

            return dependencies;
        }
    }
}
