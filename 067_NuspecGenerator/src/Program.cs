/*
 * Command-line entry point that writes one nuspec per selected assembly for the Silverlight and
 * WPF 4.0/4.5 builds. Main first points the shared framework objects' AssembliesPath at subfolders
 * of the binaries path. GenerateNuspec and the assembly scans read that path, so these assignments
 * must come before any scan. Each assembly's description attribute supplies the package
 * description, and its product name chooses the icon. GenerateNuspec builds a package with
 * NugetPackageFactory, gathers the .dll, .xml and .extmap.xml files named like each listed
 * assembly, and hands them to NugetPackageFormatter and NugetPackageWriter.
 */
using CommandLine;
using BaseTargetFramework = NuspecGenerator.FrameworkClasses.BaseTargetFramework;
using static NuspecGenerator.FrameworkClasses.Frameworks;
using NuspecGenerator.Packages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;



namespace NuspecGenerator
{
    class Program
    {
        /// <summary>
        /// Process exit code used when argument parsing fails.
        /// </summary>
        private const int ErrorCode = 1;
        private const string DocumentProcessingProductName = "Progress® Telerik® Document Processing";
        /// <summary>
        /// Case-insensitive substrings of a full path; any path containing one is dropped from
        /// every scan.
        /// </summary>
        private static readonly string[] AssembliesToExclude = new string[] { ".design.", "SharpDX", "Telerik.VisualStudio.TestTools.UITest.Extension.ExtensionsCore" };
        private static readonly string[] ExternalDependencies = new string[] { "SharpDX", "SharpDX.Direct2D1", "SharpDX.Direct3D10", "SharpDX.Direct3D9", "SharpDX.DXGI" };
        private const string SilverlightIconUrl = "https://assets.example/nuget-feed-product-files/nugeticon_sl.png";
        private const string WPFIconUrl = "https://assets.example/nuget-feed-product-files/nugeticon_wpf.png";
        private const string DocumentProcessingIconUrl = "https://assets.example/nuget-feed-product-files/TDP_64x64.png";
        /// <summary>
        /// Treats two paths as equal when their file names match, regardless of directory, so
        /// x\A.dll equals y\A.dll. It pairs assemblies across the 4.0 and 4.5 folders.
        /// </summary>
        private class FileNameComparer : IEqualityComparer<string>
        {

            public bool Equals(string leftFile, string rightFile)
            {
                var left = Path.GetFileName(leftFile);
                var right = Path.GetFileName(rightFile);
                return string.Compare(left, right, StringComparison.InvariantCultureIgnoreCase) == 0;
            }
            
            public int GetHashCode(string file)
            {
                return Path.GetFileName(file).GetHashCode();
            }
        }

        /// <summary>
        /// Filled in place by the parser in Main.
        /// </summary>
        static Options options = new Options();

        public static void GenerateNuspec(string assembly,BaseTargetFramework framework, string outputPath, List<string> NuspecFiles,string nuspecDescription,string nuspecIconUrl)
        {
            var assemblies = AssemblyHelpers.GetAssemblies(framework.AssembliesPath, AssembliesToExclude);
            var versionRetriver = new VersionRetriever(assembly);

            // The dll's target framework value is passed on to GetMetadata.
            var version = versionRetriver.GetTargetVersion();
            var metadata = framework.GetMetadata(version);
            var nugetFactory = new NugetPackageFactory(new FileSystemHelpers());
            var nugetPackage = nugetFactory.Create(assembly, framework.AssembliesPath, NuspecFiles,
                metadata,ExternalDependencies,nuspecDescription,nuspecIconUrl);
  
            var files = new List<string>();
            // For each listed assembly, searches its folder and every subfolder for files with the
            // same base name ending in .dll, .xml or .extmap.xml, so same-named copies in
            // subfolders are gathered too.
            foreach (var file in NuspecFiles)
            {
                var fileDir = Path.GetDirectoryName(file);
                var relativeAssemblyDir = Path.Combine(fileDir);
                var electedAssemblyName = Path.GetFileNameWithoutExtension(file);

                var dll = string.Format("{0}.{1}", electedAssemblyName, "dll");
                var xml = string.Format("{0}.{1}", electedAssemblyName, "xml");
                var extmap = string.Format("{0}.{1}", electedAssemblyName, "extmap.xml");

                files.AddRange(Directory.GetFiles(relativeAssemblyDir, dll, SearchOption.AllDirectories));
                files.AddRange(Directory.GetFiles(relativeAssemblyDir, xml, SearchOption.AllDirectories));
                files.AddRange(Directory.GetFiles(relativeAssemblyDir, extmap, SearchOption.AllDirectories));
            }

            var formatter = new NugetPackageFormatter(nugetPackage, files);

            // The output file is named after the package ID, so two packages with the same ID
            // write to the same file.
            var nuspecFileName= nugetPackage.ID+".nuspec";
            NugetPackageWriter.Write(Path.Combine(outputPath, nuspecFileName), formatter);
        }

        public static void Main(string[] args)
        {
            // Parsing fails on a missing required option, and the process then exits with code 1
            // before any file is read.
            if (!Parser.Default.ParseArguments(args, options))
            {
                Environment.Exit(ErrorCode);
            }

 


            // A relative binaries path is resolved against the working directory, while the output
            // path is used as given.
            string currentDirectory = Path.GetFullPath(options.BinariesPath);
            string outputDirectory = options.OutputPath;

            Wpf40.AssembliesPath = Path.Combine(currentDirectory, Wpf40.SubFolder);
            Wpf45.AssembliesPath = Path.Combine(currentDirectory, Wpf45.SubFolder);
            Silverlight.AssembliesPath = Path.Combine(currentDirectory, Silverlight.SubFolder);

            List<string> nuspecFile = new List<string>();
            string nuspecDescription = string.Empty;

            var slOutputDirectory = Path.Combine(outputDirectory, Silverlight.OutputDirectory);
            // Every Silverlight assembly gets its own nuspec, reusing the one-element nuspecFile
            // list. Assemblies whose product name contains DocumentProcessingProductName get the
            // matching icon.
            var slAssemblies = AssemblyHelpers.GetAssemblies(Silverlight.AssembliesPath, AssembliesToExclude);
            foreach (var assembly in slAssemblies)
            {
                var versionRetriever = new VersionRetriever(assembly);
                var productName = versionRetriever.GetProductName();
                nuspecDescription = AssemblyHelpers.GetNugetDescription(assembly);
                if (productName.Contains(DocumentProcessingProductName))
                {

                    nuspecFile.Clear();
                    nuspecFile.Add(assembly);
                    GenerateNuspec(assembly, Silverlight, slOutputDirectory, nuspecFile, nuspecDescription, DocumentProcessingIconUrl);
                }
                else
                {
                    nuspecFile.Clear();
                    nuspecFile.Add(assembly);
                    GenerateNuspec(assembly, Silverlight, slOutputDirectory, nuspecFile, nuspecDescription, SilverlightIconUrl);
                }
            }


            var wpfOutputDirectory = Path.Combine(outputDirectory, ".\\Nuspecs\\WPF");
            var wpf40Assemblies = AssemblyHelpers.GetAssemblies(Wpf40.AssembliesPath, AssembliesToExclude);
            var wpf45Assemblies = AssemblyHelpers.GetAssemblies(Wpf45.AssembliesPath, AssembliesToExclude);
            var customComparer = new FileNameComparer();
            // These are the 4.0 assemblies with no same-named file among the 4.5 ones; each is
            // packaged alone.
            var wpfDocument40Assemblies = wpf40Assemblies.Except(wpf45Assemblies, customComparer);


            foreach (var assembly in wpfDocument40Assemblies)
            {
                nuspecFile.Clear();
                nuspecFile.Add(assembly);
                nuspecDescription = AssemblyHelpers.GetNugetDescription(assembly);
                GenerateNuspec(assembly, Wpf40, wpfOutputDirectory, nuspecFile, nuspecDescription, WPFIconUrl);
            }

            // The reverse case: 4.5 assemblies absent from 4.0, each packaged alone under Wpf45.
            var wpfDocument45Assemblies = wpf45Assemblies.Except(wpf40Assemblies, customComparer);

            foreach (var assembly in wpfDocument45Assemblies)
            {
                nuspecFile.Clear();
                nuspecFile.Add(assembly);
                nuspecDescription = AssemblyHelpers.GetNugetDescription(assembly);
                GenerateNuspec(assembly, Wpf45, wpfOutputDirectory, nuspecFile, nuspecDescription, WPFIconUrl);
            }


            // Subtracting the one-sided lists leaves the assemblies present in both folders.
            // Except here compares full paths with the default comparer.
            var wpf40DocumentAssemblies = wpf40Assemblies.Except(wpfDocument40Assemblies)
                .ToArray();

            var wpf45DocumentAssemblies = wpf45Assemblies.Except(wpfDocument45Assemblies)
                .ToArray();



            // For assemblies in both folders, one whose product name contains
            // DocumentProcessingProductName is packaged from its 4.0 copy alone. Any other gets
            // one package listing the 4.0 and 4.5 copies at the same index, which assumes both
            // arrays list matching names in the same order.
            for (int i = 0; i < wpf40DocumentAssemblies.Length; i++)
            {
                var versionRetriever = new VersionRetriever(wpf40DocumentAssemblies[i]);
                var productName = versionRetriever.GetProductName();
                nuspecDescription = AssemblyHelpers.GetNugetDescription(wpf40DocumentAssemblies[i]);
                if (productName.Contains(DocumentProcessingProductName))
                {

                    nuspecFile.Clear();
                    nuspecFile.Add(wpf40DocumentAssemblies[i]);
                    GenerateNuspec(wpf40DocumentAssemblies[i], Wpf40, wpfOutputDirectory, nuspecFile, nuspecDescription, DocumentProcessingIconUrl);
                }
                else
                {
                    nuspecFile.Clear();
                    nuspecFile.Add(wpf40DocumentAssemblies[i]);
                    nuspecFile.Add(wpf45DocumentAssemblies[i]);
                    GenerateNuspec(wpf40DocumentAssemblies[i], Wpf40, wpfOutputDirectory, nuspecFile, nuspecDescription, WPFIconUrl);
                }
    
            }





        }
    }
}
