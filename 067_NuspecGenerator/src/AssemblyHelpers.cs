/*
 * Scans a folder tree for assemblies and derives package descriptions from them. GetAssemblies
 * yields the .dll files left after substring exclusions. GetAssemblyDescription reads the
 * description attribute with Mono.Cecil. GetNugetDescription swaps three known description values
 * for longer package texts and passes any other value through unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;


namespace NuspecGenerator
{
    public static class AssemblyHelpers
    {

        /// <summary>
        /// Matching is a case-insensitive substring test on the full path, so ".design." drops
        /// x\A.Design.dll. Except also removes duplicate paths, comparing them by exact text.
        /// </summary>
        public static IEnumerable<string> GetAssemblies(string assembliesPath, IEnumerable<string> assembliesToExclude)
        {
            var files = Directory.GetFiles(assembliesPath, "*.dll", SearchOption.AllDirectories);
            var assemblyLocalizations = new List<string>();
            foreach (var file in files)
            {
                foreach (var assemblyExclusion in assembliesToExclude)
                {
                    if (file.ToLower().Contains(assemblyExclusion.ToLower()))
                    {
                        assemblyLocalizations.Add(file);
                        // Stops after the first matching exclusion, so a file is listed once.
                        break;
                    }
                }
            }

            return files.Except(assemblyLocalizations);
        }

        public static string GetAssemblyDescription(string assemblyPath)
        {
            var assemblyDefinition = AssemblyDefinition.ReadAssembly(assemblyPath);
            // Takes the first attribute whose type name contains the constant. First throws when
            // there is none, and SingleOrDefault throws when that attribute has more than one
            // constructor argument.
            var desctiption = assemblyDefinition.CustomAttributes.First(d => d.AttributeType.Name.Contains(DescriptionAttribute)).ConstructorArguments.SingleOrDefault().Value;
            return desctiption.ToString();
        }

        public static string GetNugetDescription(string assemblyPath)
        {
            var assemblyDescription = AssemblyHelpers.GetAssemblyDescription(assemblyPath);
            // The match is exact and case-sensitive on the whole description. Only a value equal
            // to one of the three product-name constants is replaced by its longer text.
            switch (assemblyDescription)
            {
                case DocumentProcessingProductName: return DocumentProcessingNugetDescription;
                case SilverlightProductName: return SilverlightNugetDescription;
                case WPFProductName: return WPFNugetDescription;
                default: return assemblyDescription;
            }
        }

        private const string DescriptionAttribute = "AssemblyDescriptionAttribute";     
        private const string DocumentProcessingProductName= "Progress® Telerik® Document Processing";
        private const string SilverlightProductName = "Progress® Telerik® UI for Silverlight";
        private const string WPFProductName = "Progress® Telerik® UI for WPF";
        private const string DocumentProcessingNugetDescription = "A bundle of UI-independent, cross-platform libraries enabling you to process the most commonly used flow, fixed and spreadsheet document formats.";
        private const string SilverlightNugetDescription = "UI for Silverlight is a line-of-business-ready development suite of over 110+ UI controls for creating engaging, interactive user experiences for Web and Desktop.";
        private const string WPFNugetDescription = "UI for WPF is an enterprise-ready development suite of over 110+ UI controls for creating engaging, interactive user experiences for Windows desktop applications.";    
    
    }
}
