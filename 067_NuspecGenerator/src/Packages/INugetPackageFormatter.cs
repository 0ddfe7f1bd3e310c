/*
 * Holds a package, its nuspec XML document and its file list, together with a Format operation.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace NuspecGenerator.Packages
{
    public interface INugetPackageFormatter
    {
        INugetPackage NugetPackage { get; }
        XDocument Nuspec { get; }
        List<string> Files { get; }
        void Format();
    }
}
