/*
 * Holds one framework assembly entry: the referenced assembly's simple name and the framework
 * version string it is listed under, both set once in the constructor.
 */
namespace NuspecGenerator.Dependencies.Framework
{
    internal class FrameworkAssembly : IFrameworkAssembly
    {
        public FrameworkAssembly(string assemblyName, string version)
        {
            this.AssemblyName = assemblyName;
            this.Version = version;
        }

        public string AssemblyName { get; private set; }

        public string Version { get; private set; }
    }
}
