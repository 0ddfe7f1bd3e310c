/*
 * Builds the package dependency entries for a given framework string.
 */
using NuspecGenerator.Dependencies.Nuget;
using System.Collections.Generic;

namespace NuspecGenerator.Dependencies.Resolver
{
    internal interface IPackageDependecyResolver
    {
        IEnumerable<INugetPackageDependency> GetPackageDependencies(string framework);
    }
}
