/*
 * Full description of one package. It holds identity and display fields in raw and suffixed forms,
 * the file locations, the resolved framework assemblies and package dependencies, the metadata and
 * the language.
 */
using NuspecGenerator.Dependencies.Framework;
using NuspecGenerator.Dependencies.Nuget;
using System.Collections.Generic;

namespace NuspecGenerator.Packages
{
    public interface INugetPackage
    {
        string ID { get; }
        string FormattedID { get; }
        string Title { get; }
        string FormattedTitle { get; }
        string Version { get; }
        string Description { get; }
        string IconUrl { get; }
        string AssemblyPath { get; }
        string RootDirectory { get; }
        string RelativeDirectory { get; }
        List<IFrameworkAssembly> FrameworkAssemblies { get; }
        List<INugetPackageDependency> PackageDependencies { get; }
        IMetadata Metadata { get; }
        string Language { get; }
    }
}
