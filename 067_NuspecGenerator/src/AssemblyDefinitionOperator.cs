/*
 * Loads an assembly's metadata once, at construction, with Mono.Cecil, and exposes its custom
 * attributes through IAssemblyDefinitionOperator, which VersionRetriever reads or replaces with a
 * substitute.
 */
using System.Collections.Generic;

using Mono.Cecil;

namespace NuspecGenerator
{
    public class AssemblyDefinitionOperator : IAssemblyDefinitionOperator
    {
        private readonly AssemblyDefinition assemblyDefinition;

        public AssemblyDefinitionOperator(string assemblyPath)
        {
            this.assemblyDefinition = AssemblyDefinition.ReadAssembly(assemblyPath);
        }

        public IEnumerable<ICustomAttribute> CustomAttributes
        {
            get
            {
                return this.assemblyDefinition.CustomAttributes;
            }
        }
    }
}
