/*
 * Read-only shape of one package dependency entry: id, version text and framework.
 */
namespace NuspecGenerator.Dependencies.Nuget
{
    public interface INugetPackageDependency
    {
        string ID { get; }

        string Version { get; }

        string Framework { get; }
    }
}
