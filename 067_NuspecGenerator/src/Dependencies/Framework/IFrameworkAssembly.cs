/*
 * Read-only view of one framework assembly entry: its name and framework version.
 */
namespace NuspecGenerator.Dependencies.Framework
{
    public interface IFrameworkAssembly
    {
        string AssemblyName { get; }

        string Version { get; }
    }
}
