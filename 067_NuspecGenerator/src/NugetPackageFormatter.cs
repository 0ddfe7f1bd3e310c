/*
 * Builds the nuspec XML for one package in memory. Format must run before Nuspec is read, because
 * Nuspec stays null until then. Format assembles metadata from INugetPackage, a dependencies
 * element, a frameworkAssemblies element and a files element. Dependencies are grouped by target
 * framework only when more than one framework occurs. File entries come from grouping the given
 * paths by dll base name and reading each group's target framework from its dll with
 * VersionRetriever. Their src paths are built from $-delimited tokens that stay literal in the
 * output.
 */
using NuspecGenerator.Dependencies.Nuget;
using static NuspecGenerator.FrameworkClasses.Frameworks;
using NuspecGenerator.Packages;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NuspecGenerator
{
    internal class NugetPackageFormatter : INugetPackageFormatter
    {
        private const string IdSuffixString = ".for.$PartialID$";
        private const string TitleSuffixString = " for $PartialTitle$";
        private const string SourceDirString = "$SourceDir$";
        private const string LibDirectory = "lib\\";
        private const string LicenseDirectory = "LicenseAgreements";
        private const string SilverlightSpecialFileName = "RadUploadHandler";
        /// <summary>
        /// BinariesSubDir, a framework value F and Delimiter join into a token such as
        /// $BinariesSubDirF$.
        /// </summary>
        private const string BinariesSubDir = "$BinariesSubDir";
        private const string Delimiter = "$";
        private const string DllExtension = ".dll";

        /// <summary>
        /// Used only to split and rebuild paths when grouping files. The two-argument constructor
        /// supplies a FileSystemHelpers.
        /// </summary>
        private IFileSystemHelpers fileSystemHelpers;
        public NugetPackageFormatter(INugetPackage nugetPackage, List<string> Files)
            : this(nugetPackage, Files, new FileSystemHelpers())
        {
        }

        public NugetPackageFormatter(INugetPackage nugetPackage, List<string> Files, IFileSystemHelpers fileSystemHelpers)
        {
            this.NugetPackage = nugetPackage;
            this.Files = Files;
            this.fileSystemHelpers = fileSystemHelpers;
        }
        public INugetPackage NugetPackage
        {
            get; private set;
        }

        public XDocument Nuspec { get; private set; }

        public List<string> Files { get; private set; }

        public void Format()
        {
            var dependencies = GetDependenciesNode();
            var frameworkAssemblies = GetFrameworkDependenciesNode();
            var files = GetFilesNode(Files);

            // XElement writes requireLicenseAcceptance as true or false. A null value from the
            // package, such as an unset iconUrl, leaves its element empty.
            Nuspec = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement("package",
                    new XElement("metadata",
                        new XElement("id", NugetPackage.FormattedID),
                        new XElement("version", NugetPackage.Version),
                        new XElement("title", NugetPackage.FormattedTitle),
                        new XElement("authors", NugetPackage.Metadata.Author),
                        new XElement("owners", NugetPackage.Metadata.Owner),
                        new XElement("projectUrl", NugetPackage.Metadata.ProjectUrl),
                        new XElement("licenseUrl", NugetPackage.Metadata.LicenseUrl),
                        new XElement("requireLicenseAcceptance", NugetPackage.Metadata.RequireLicenseAcceptance),
                        new XElement("description", NugetPackage.Description),
                        new XElement("iconUrl", NugetPackage.IconUrl),
                        new XElement("language", NugetPackage.Language),
                        dependencies,
                        frameworkAssemblies),
                    files));
        }



        private XElement GetDependenciesNode()
        {
            var dependenciesNode = new XElement("dependencies");
            var targetFrameworks = GetTargetFrameworks(NugetPackage.PackageDependencies);

            // With exactly one distinct framework, dependency elements go directly under
            // dependencies. With none or several, the else branch runs: none yields an empty
            // element, and several, such as frameworks A, A, B, yield two group elements in
            // first-seen order.
            if(targetFrameworks.Count==1)
            {
                // The return value is not needed here, because the method adds into the element it
                // is given.
                GeneratePackageDependenciesNodes(dependenciesNode,targetFrameworks[0]);
            }
            else
            {
                foreach (var targetFramework in targetFrameworks)
                {
                    var nugetDependenciesGroup = new XElement("group",new XAttribute("targetFramework", targetFramework));
                    var framewrkDependencyNode = GeneratePackageDependenciesNodes(nugetDependenciesGroup, targetFramework);
                    dependenciesNode.Add(framewrkDependencyNode);
                }
            }

            return dependenciesNode;
        }

        private XElement GeneratePackageDependenciesNodes(XElement dependencyNodes,string targetFramework)
        {
            foreach (var nugetPackage in NugetPackage.PackageDependencies)
            {
                // Uses ordinal string equality, so framework values must match exactly to land in
                // the same group.
                if (nugetPackage.Framework == targetFramework)
                {
                    var dependency = new XElement("dependency",
                        new XAttribute("id", nugetPackage.ID),
                        new XAttribute("version", nugetPackage.Version));

                    dependencyNodes.Add(dependency);
                }
            }
            return dependencyNodes;
        }

        private XElement GetFrameworkDependenciesNode()
        {
            var frameworkAssembliesResult = new XElement("frameworkAssemblies");

            foreach (var framework in NugetPackage.FrameworkAssemblies)
            {
                var frameworkAssembly = new XElement("frameworkAssembly",
                    new XAttribute("assemblyName", framework.AssemblyName),
                    new XAttribute("targetFramework", framework.Version));

                frameworkAssembliesResult.Add(frameworkAssembly);
            }

            return frameworkAssembliesResult;
        }

        private XElement GetFilesNode(List<string> files)
        {
            var filesResult = new XElement("files");
            // Control file entries come before the single license entry.
            filesResult.Add(GetControlFilesNode(files));
            filesResult.Add(GetLicenseAgreementsNode());
            return filesResult;
        }

        private IEnumerable<XElement> GetControlFilesNode(List<string> files)
        {
            var UniqueFilesNames = GetUniqueFilesNames(files);
            var frameworkFiles = new List<XElement>();

            foreach(var uniqueFileName in UniqueFilesNames)
            {
                var filesGroup = GetFilesGroup(uniqueFileName,files);
                // All files of a group share one framework, read from the group's dll.
                var frameworkVersion = GetTargetFramework(filesGroup);
                frameworkFiles.AddRange(GetControlFilesNodeByFramework(filesGroup, frameworkVersion));
            }

            return frameworkFiles;
        }

        private IEnumerable<XElement> GetControlFilesNodeByFramework(IEnumerable<string> Files,string targetFramework)
        {
            var result = new List<XElement>();
            var targetDir = string.Empty;
            foreach (var file in Files)
            {
                // A path containing the SilverlightSpecialFileName constant always takes its
                // binaries token from the Silverlight framework version, while its target still
                // uses the group's framework.
                if (file.Contains(SilverlightSpecialFileName))
                {
                    targetDir = string.Format("{0}{1}{2}", BinariesSubDir, Silverlight.FrameworkVersion, Delimiter);
                }
                else
                {
                    targetDir = string.Format("{0}{1}{2}", BinariesSubDir, targetFramework, Delimiter);
                }
                // For framework F and RelativeDirectory R, d\A.dll becomes src
                // $SourceDir$\$BinariesSubDirF$\R\A.dll with target lib\F\R. The file's own
                // directory is dropped.
                var relativeSourceDir = Path.Combine(SourceDirString, targetDir, NugetPackage.RelativeDirectory);
                result.Add(new XElement("file",
                    new XAttribute("src", Path.Combine(relativeSourceDir, Path.GetFileName(file))),
                    new XAttribute("target", Path.Combine(LibDirectory,targetFramework, NugetPackage.RelativeDirectory))));
            }
            return result;

        }

        public IEnumerable<string> GetUniqueFilesNames(List<string> files)
        {
            // Keeps only paths whose extension is exactly .dll, compared case-sensitively, and
            // returns each directory-plus-base-name once.
            return files.Where(file => fileSystemHelpers.GetExtension(file) == DllExtension).Select(file => fileSystemHelpers.Combine(fileSystemHelpers.GetDirectoryName(file), fileSystemHelpers.GetFileNameWithoutExtension(file))).Distinct();
        }

        public IEnumerable<string> GetFilesGroup(string filename, IEnumerable<string> files)
        {
            var FilesGroup = new List<string>();
            var uniqueNames = GetUniqueFilesNames(files.ToList()).ToList();
            // A name already in the unique list is used as given. Anything else, such as a full
            // file path, has its extension stripped first.
            var assemblyTry = uniqueNames.Contains(filename) ? filename : fileSystemHelpers.Combine(fileSystemHelpers.GetDirectoryName(filename), fileSystemHelpers.GetFileNameWithoutExtension(filename));
            foreach (var file in files)
            {
                var fileTry = fileSystemHelpers.Combine(fileSystemHelpers.GetDirectoryName(file), fileSystemHelpers.GetFileNameWithoutExtension(file));

                // A file joins the group with the longest name equal to its path or followed by a
                // dot, so "A\\Lib" leaves the files of "A\\Lib.Extra" to that group.
                if (IsFileOfAssembly(fileTry, assemblyTry) && !uniqueNames.Any(name => name.Length > assemblyTry.Length && IsFileOfAssembly(fileTry, name)))
                {
                    FilesGroup.Add(file);
                }
            }

            return FilesGroup;
        }

        private static bool IsFileOfAssembly(string fileTry, string assemblyTry)
        {
            // True when the paths are equal or the file path starts with the assembly path plus a
            // dot, so d\A.Data matches d\A as well as d\A.Data.
            return fileTry == assemblyTry || fileTry.StartsWith(assemblyTry + ".");
        }

        private string GetTargetFramework(IEnumerable<string> fileGroup)
        {
            // With several dlls in a group, the last one read wins. A group without a dll yields
            // an empty string.
            var version = string.Empty;
            foreach (var file in fileGroup)
            {
                if (Path.GetExtension(file) == DllExtension)
                {
                    // Each construction reads the file's version resource and its metadata.
                    VersionRetriever retriever = new VersionRetriever(file);
                    version = retriever.GetTargetVersion();
                }
            }

            return version;
        }

        private XElement GetLicenseAgreementsNode()
        {
            // One wildcard entry copies everything under $SourceDir$\LicenseAgreements,
            // recursively, into the package's LicenseAgreements folder.
            return new XElement("file",
                    new XAttribute("src", Path.Combine(SourceDirString, LicenseDirectory, "**\\*.*")),
                    new XAttribute("target", LicenseDirectory));
        }

        private IList<string> GetTargetFrameworks(List<INugetPackageDependency> depencies)
        {
            // Returns the distinct frameworks in first-seen order, which fixes the order of the
            // dependency groups.
            IList<string> frameworks = new List<string>();

            foreach(var dependency in depencies)
            {
                if(!frameworks.Contains(dependency.Framework))
                {
                    frameworks.Add(dependency.Framework);
                }
            }

            return frameworks;
        }
    }
}
