/*
 * Reads one assembly: its path, the assemblies it references, and its own version.
 */
using Mono.Cecil;
using System;
using System.Collections.Generic;

namespace NuspecGenerator.Dependencies.Resolver
{
    internal interface IDependecyResolver
    {
        string AssemblyPath { get; }
        IEnumerable<AssemblyNameReference> GetDependentAssemblies();

        Version GetAssemblyVersion();
    }
}
