using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common;

namespace ArtOfTest.Core.Common
{
    /// <summary>
    /// This class is responsible for loading the plugin dependencies when they aren't in the proper location.
    /// It uses an AppDomain's AssemblyResolve event to handle this.
    /// Specifically, we need to resolve dependencies of the Autofac and Newtonsoft.
    /// </summary>
    public static class BaseDependencyLoader
    {
        static bool registered = false;
        static readonly object registrationLock = new object();

        /// <summary>
        /// Adds the Appdomain.AssemblyResolve event handler to the current AppDomain.
        /// </summary>
        public static void RegisterResolver()
        {
            // The flag is checked under the lock, so repeated or concurrent calls add the handler
            // at most once per AppDomain.
            lock (registrationLock)
            {
                if (registered)
                {
                    return;
                }

                // Folder contents are captured once here, so the handler does not see DLLs added
                // to either folder later.
                var binDirectoryDlls = GetDllsFromBinaryDirectory();
                var tfsDirectoryDlls = GetDllsFromTFSDirectory();

                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler((object o, ResolveEventArgs e) =>
                {
                    try
                    {
                        // Only the simple name is matched, so the version, culture and public key
                        // token in the request are ignored.
                        var assemblyName = e.Name.Split(',')[0];

                        // Returning an already loaded assembly keeps LoadFile from loading a
                        // second copy with the same name.
                        var alreadyLoadedAssembly = AppDomain.CurrentDomain.GetAssemblies()
                            .FirstOrDefault(x => x.FullName.Split(',')[0] == assemblyName);

                        if (alreadyLoadedAssembly != null)
                        {
                            return alreadyLoadedAssembly;
                        }

                        var assemlyDllName = assemblyName + ".dll";
                        // The file-name match is exact and case-sensitive, and the bin folder wins
                        // over Plugins\TFS when both hold the DLL.
                        var dllFile = binDirectoryDlls.FirstOrDefault(dll => dll.Name == assemlyDllName);

                        if (dllFile == null)
                        {
                            dllFile = tfsDirectoryDlls.FirstOrDefault(dll => dll.Name == assemlyDllName);
                        }

                        if (dllFile == null)
                        {
                            // Returning null lets resolution fall through to other handlers or to
                            // the normal load failure.
                            return null;
                        }

                        return Assembly.LoadFile(dllFile.FullName);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and not rethrown, so the caller sees the
                        // runtime's own load failure.
                        TraceInfo.Error.ReportException(ex, $"Exception trying to resolve dependency: {e.Name}");
                    }

                    return null;
                });
                registered = true;
            }
        }

        /// <summary>
        /// Get all dlls that are required for a plugin (e.g. TFS)
        /// </summary>
        /// <returns>Collection of required DLLs that are not already loaded</returns>
        public static FileInfo[] GetRuntimeRequiredDlls()
        {
            return GetDllsFromBinaryDirectory()
                .Where(dll => dll.Name.StartsWith(@"Newtonsoft") || dll.Name.StartsWith(@"Autofac"))
                .ToArray();
        }

        public static void LoadTestStudioThemeDll()
        {
            var themeDll = GetDllsFromBinaryDirectory().FirstOrDefault(fi => fi.Name == @"Telerik.TestStudio.Theme.dll");

            if (themeDll != null)
            {
                Assembly.LoadFile(themeDll.FullName);
            }
        }

        private static IList<FileInfo> GetDllsFromBinaryDirectory()
        {
            var directoryDlls = new List<FileInfo>();

            // A missing bin folder gives an empty list rather than an exception.
            if (Directory.Exists(RegistryConstants.BinPath))
            {
                var dllDirectory = new DirectoryInfo(RegistryConstants.BinPath);
                directoryDlls.AddRange(dllDirectory.GetFiles(@"*.dll"));
            }

            return directoryDlls;
        }

        /// <summary>
        /// Sonar recommended having a resolver for the TFS dll.
        /// If there are more crossplatform plugins in the future, they can be added to this method.
        /// </summary>
        /// <returns>Collection of TFS dlls to be resolved as dependencies</returns>
        private static IList<FileInfo> GetDllsFromTFSDirectory()
        {
            var directoryDlls = new List<FileInfo>();

            if (Directory.Exists(RegistryConstants.BinPath))
            {
                var tfsDllDirectory = Path.Combine(RegistryConstants.BinPath, "Plugins", "TFS");

                if (Directory.Exists(tfsDllDirectory))
                {
                    var tfsDirectory = new DirectoryInfo(tfsDllDirectory);
                    directoryDlls.AddRange(tfsDirectory.GetFiles(@"*.dll"));
                }
            }

            return directoryDlls;
        }
    }
}
