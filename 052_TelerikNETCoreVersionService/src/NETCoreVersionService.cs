/*
 * Finds installed .NET Core versions and keeps those the current Visual Studio version can target.
 * Versions come from runtime folder names under a fixed path and from SDK value names in the local
 * machine registry, each cut to major.minor.patch. They are then filtered by a lower bound, the
 * maximum for the Visual Studio version given at construction, and an overall maximum.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.NETCore.VersionService.Helpers;
using System.IO;
using System.Security;

namespace Telerik.NETCore.VersionService
{
    public class NETCoreVersionService
    {
        /// <summary>
        /// Each subdirectory here counts as an installed runtime if its name parses as a version
        /// and it holds System.Runtime.dll.
        /// </summary>
        private const string AspNetCoreFileSystemPath = @"C:\Program Files\dotnet\shared\Microsoft.NETCore.App";
        private const string RuntimeFileName = "System.Runtime.dll";
        /// <summary>
        /// Matches only a leading major.minor.patch with no leading zeros and ignores any suffix:
        /// "3.1.0-preview" yields "3.1.0", while "03.1.0" and "3.1" do not match.
        /// </summary>
        private const string VersionRegex = "^(0|[1-9][0-9]*)\\.(0|[1-9][0-9]*)\\.(0|[1-9][0-9]*)";
        private const string NETCoreSDKRepositoryKeyName = "NETCoreSDK";
        /// <summary>
        /// Each value name under this key is read as an SDK version string.
        /// </summary>
        private const string NETCoreSDKRegistrySubKey = "SOFTWARE\\WOW6432Node\\dotnet\\Setup\\InstalledVersions\\x64\\sdk";
        private const string NETCoreRuntimePackageName = "Microsoft.NETCore.App";
        private const string RegistryAccessDeniedExceptionMessage = "The caller does not have the required permission to access the NuGet repository registry key.";
        private readonly IFileOperator fileSystemOperator;
        private readonly IRegistryOperator localMachineRegistry;

        private readonly string currentVisualStudioVersion;

        public NETCoreVersionService(string currentVisualStudioVersion)
        : this(currentVisualStudioVersion, new FileOperator(), RegistryOperator.LocalMachine)
        { }

        /// <summary>
        /// Keyed by the exact Visual Studio version string passed to the constructor. Any other
        /// string, such as "16", makes GetSupportedVersions throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, Version> maxSupportedAspNetCorePerDTE = new Dictionary<string, Version>
        {
            {"15.0", Constants.MaxSupportedAspNetCoreVersionVS2017 },
            {"16.0", Constants.MaxSupportedAspNetCoreVersionVS2019 },
            {"17.0", Constants.MaxSupportedAspNetCoreVersionVS2022 }
        };

        public NETCoreVersionService(string currentVisualStudioVersion, IFileOperator fileOperator, IRegistryOperator localMachineRegistry)
        {
            this.fileSystemOperator = fileOperator;
            this.localMachineRegistry = localMachineRegistry;
            this.currentVisualStudioVersion = currentVisualStudioVersion;
        }

        public IEnumerable<Version> GetSupportedVersions()
        {
            var versions = new List<Version>();

            var aspNetCoreDirectories = GetRuntimeDirectories();

            foreach (var directory in aspNetCoreDirectories)
            {
                Version version;
                if (this.TryParseVersionString(directory.Name, out version))
                {
                    versions.Add(version);
                }
            }

            versions.AddRange(this.GetInstalledCoreSdkVersions());

              // ToList runs the first filter at once, so an unknown Visual Studio version throws
              // here rather than on enumeration, while the last filter stays deferred. Duplicates
              // from the two sources are kept. Example for "16.0": from 1.1.2, 3.1.0 and 6.0.1,
              // only 3.1.0 remains.
              return versions
            .Where(v => v >= Constants.MinSupportedAspNetCoreVersion && v <= this.maxSupportedAspNetCorePerDTE[this.currentVisualStudioVersion])
            .ToList()
            .Where(v => v <= Constants.MaxSupportedAspNetCoreVersion);
        }

        private DirectoryInfo[] GetRuntimeDirectories()
        {
            if (this.fileSystemOperator.CheckDirectoryExists(AspNetCoreFileSystemPath))
            {
                var aspNetCoreDirectory = new DirectoryInfo(AspNetCoreFileSystemPath);

                var allDirectories = this.fileSystemOperator.GetDirectories(aspNetCoreDirectory);
                // Keeps only folders that contain a file named System.Runtime.dll. A missing base
                // path yields an empty array.
                return allDirectories.Where(d => d.GetFiles().Any(f => f.Name == RuntimeFileName)).ToArray();
            }

            return new DirectoryInfo[0];
        }

        private bool TryParseVersionString(string versionString, out Version version)
        {
            var match = Regex.Match(versionString, VersionRegex);
            if (match.Success)
            {
                // Version.TryParse can still fail, for example when a component overflows an int.
                return Version.TryParse(match.Value, out version);
            }

            // When the regex does not match, the out value is 0.0 and the caller skips it.
            version = new Version();
            return false;
        }

        private IEnumerable<Version> GetInstalledCoreSdkVersions()
        {
            var versions = new List<Version>();
            IList<string> registryVersionNames = new List<string>();

            // A SecurityException leaves the list empty, so only runtime folders count.
            // UnauthorizedAccessException is rethrown with a fixed message and no inner exception.
            try
            {
                registryVersionNames = this.ProcessVersionStrings(this.localMachineRegistry.GetValueNames(NETCoreSDKRegistrySubKey));

            }
            catch (SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
                throw new UnauthorizedAccessException(RegistryAccessDeniedExceptionMessage);
            }


            foreach (var versionName in registryVersionNames)
            {
                Version version;
                if (this.TryParseVersionString(versionName, out version))
                {
                    versions.Add(version);
                }
            }

            return versions;
        }
    
        private IList<string> ProcessVersionStrings(IList<string> versions)
        {
            var resultVersions = new List<string>();

            foreach (var version in versions)
            {
                // Cuts at the first hyphen, so "5.0.100-preview.1" becomes "5.0.100". Names
                // without a hyphen pass through unchanged.
                if (version.Contains("-"))
                {
                    resultVersions.Add(version.Substring(0, version.IndexOf("-")));
                }
                else
                {
                    resultVersions.Add(version);
                }
            }

            return resultVersions;
        }
    }
}
