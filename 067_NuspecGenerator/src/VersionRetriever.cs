/*
 * Maps an assembly to a framework version value from the Frameworks classes. The public
 * constructor reads the file's version resource and its metadata at once. GetTargetVersion first
 * looks up the TargetFrameworkAttribute display value in a fixed table. Failing that, it falls
 * back to whichever framework subfolder name the path contains. GetProductName and GetVersion
 * serve product checks and version placeholders.
 */
using Mono.Cecil;
using System.Collections.Generic;
using System.Linq;
using static NuspecGenerator.FrameworkClasses.Frameworks;

namespace NuspecGenerator
{
    public class VersionRetriever
    {
        private const string VersionString = "$Version$";
        private const string DocumentProcesingVersionString = "$DocumentProcesingVersion$";
        private const string TargetFrameworkAttributeName = "System.Runtime.Versioning.TargetFrameworkAttribute";
               
        /// <summary>
        /// Keys are exact display strings compared with ordinal equality, so .NET Framework 4.5
        /// maps to Wpf45.FrameworkVersion.
        /// </summary>
        private static Dictionary<string, string> assemblyFrameworkVersions = new Dictionary<string, string>
        {
            { ".NET Framework 4 Client Profile", Wpf40.FrameworkVersion },
            { ".NET Framework 4", Wpf40.FrameworkVersion },
            { ".NET Framework 4.5", Wpf45.FrameworkVersion },
            { "Silverlight 4", Silverlight.FrameworkVersion }
        };

        private readonly IFileVersionInfoOperator fileVersionInfo;
        private readonly IAssemblyDefinitionOperator assemblyDefinition;
        private readonly string assemblyPath;

        public VersionRetriever(string assemblyPath)
            : this(assemblyPath, new FileVersionInfoOperator(assemblyPath), new AssemblyDefinitionOperator(assemblyPath))
        {
        }

        /// <summary>
        /// Lets callers pass their own file-version and metadata sources instead of reading the
        /// file.
        /// </summary>
        internal VersionRetriever(string assemblyPath, IFileVersionInfoOperator fileVersionInfoOperator, IAssemblyDefinitionOperator assemblyDefinitionOperator)
        {
            this.assemblyPath = assemblyPath;
            this.fileVersionInfo = fileVersionInfoOperator;
            this.assemblyDefinition = assemblyDefinitionOperator;
        }

        public string GetProductName()
        {
            return fileVersionInfo.ProductName;
        }

        public string GetVersion()
        {
            // Returns the DocumentProcesingVersionString token when the product name contains the
            // literal below, and VersionString otherwise.
            var productName = this.GetProductName();
            if (productName.Contains("Progress® Telerik® Document Processing"))
            {
                return DocumentProcesingVersionString;
            }
            else
            {
                return VersionString;
            }
        }

        public string GetTargetFrameworkVersion()
        {
            try
            {
                var targetFrameworkAttr = assemblyDefinition.CustomAttributes
                        .First(attr => attr.AttributeType.FullName == TargetFrameworkAttributeName);

                // Reads the attribute's first named property as its display value. Any failure,
                // such as a missing attribute or property, yields an empty string.
                var attribute = targetFrameworkAttr.Properties.First();
                var valueAttribute = attribute.Argument;
                var value = valueAttribute.Value;
                return value.ToString();
            }
            catch
            {
                return string.Empty;
            }

        }

        public string GetTargetVersion()
        {
            var targetFrameworkVersion = this.GetTargetFrameworkVersion();
            var version = string.Empty;
            if (assemblyFrameworkVersions.ContainsKey(targetFrameworkVersion))
            {
                version = assemblyFrameworkVersions[targetFrameworkVersion];
                return version;
            }
            else
            {
                if (string.IsNullOrEmpty(version))
                {

                    // Later checks overwrite earlier ones, so a path containing several subfolder
                    // names ends with the last match: Wpf45 over Wpf40 over Silverlight. No match
                    // returns an empty string.
                    if (this.assemblyPath.Contains(Silverlight.SubFolder))
                    {
                        version = Silverlight.FrameworkVersion;
                    }

                    if (this.assemblyPath.Contains(Wpf40.SubFolder))
                    {
                        version = Wpf40.FrameworkVersion;
                    }

                    if (this.assemblyPath.Contains(Wpf45.SubFolder))
                    {
                        version = Wpf45.FrameworkVersion;
                    }

                }
                return version;
            }
        }

    }
}
