/*
 * Exposes the Mono.Cecil custom attributes of an assembly definition.
 */
using Mono.Cecil;
using System.Collections.Generic;

namespace NuspecGenerator
{
    public interface IAssemblyDefinitionOperator
    {
        IEnumerable<ICustomAttribute> CustomAttributes { get; }
    }
}
