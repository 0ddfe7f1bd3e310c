/*
 * Wraps one assembly loaded with Mono.Cecil. It exposes the path it was read from, the sorted
 * references of its main module, and its own version.
 */
using Mono.Cecil;
using System;
using System.Collections.Generic;
using System.Linq;


namespace NuspecGenerator.Dependencies.Resolver
{
    internal class DependecyResolver : IDependecyResolver
    {
        private AssemblyDefinition assembly;

        public DependecyResolver(string path)
        {
            this.AssemblyPath = path;
            // The file is read here, so a missing or invalid assembly makes construction throw.
            this.assembly = AssemblyDefinition.ReadAssembly(this.AssemblyPath);
        }

        public string AssemblyPath { get; private set; }

        public IEnumerable<AssemblyNameReference> GetDependentAssemblies()
        {
            // This is a deferred query, so every enumeration sorts again by full name.
            return this.assembly.MainModule.AssemblyReferences.OrderBy(r => r.FullName);
        }

        public Version GetAssemblyVersion()
        {
            return this.assembly.Name.Version;
        }
    }
}
