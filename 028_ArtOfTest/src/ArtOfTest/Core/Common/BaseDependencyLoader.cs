/*
 * Resolves assemblies the runtime cannot find, by simple name, against assemblies already loaded
 * and DLLs in the bin folder and its Plugins/TFS subfolder. RegisterResolver attaches an
 * AppDomain.AssemblyResolve handler once per process and snapshots both DLL listings at that
 * moment. The other public methods reuse the bin listing to load or pick out specific DLLs. Every
 * listing is empty when the bin path does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.TraceInfo;

namespace ArtOfTest.Core.Common
{
    public static class BaseDependencyLoader
    {
        private static bool registered = false;
        private static readonly object registrationLock = new object();
        public static void RegisterResolver()
        {
            // The flag is read and set under the lock, so repeated or concurrent calls cannot
            // attach a second handler.
            lock (registrationLock)
            {
                if (registered)
                    return;

                // These listings are taken once and captured by the handler, so DLLs copied into
                // the folders after registration are not seen.
                var binDirectoryDlls = GetDllsFromBinaryDirectory();
                var tfsDirectoryDlls = GetDllsFromTFSDirectory();

                AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
                {
                    try
                    {
                        string assemblyName = e.Name.Split(new char[] { ',' })[0];

                        // An already-loaded assembly with the same simple name is returned,
                        // whatever its version.
                        var resolvedAssembly = AppDomain.CurrentDomain.GetAssemblies()
                            .FirstOrDefault(x => x.FullName.Split(new char[] { ',' })[0] == assemblyName);

                        if (resolvedAssembly != null)
                            return resolvedAssembly;

                        string assemlyDllName = assemblyName + ".dll";

                        // The bin folder wins over Plugins/TFS when both hold a DLL of that name,
                        // and the name match is case-sensitive.
                        var assemlyFile = binDirectoryDlls.FirstOrDefault(dll => dll.Name == assemlyDllName);
                        if (assemlyFile == null)
                            assemlyFile = tfsDirectoryDlls.FirstOrDefault(dll => dll.Name == assemlyDllName);
                        if (assemlyFile == null)
                            return null;

                        return Assembly.LoadFile(assemlyFile.FullName);
                    }
                    catch (Exception ex)
                    {
                        // Failures are reported, and the handler returns null so the runtime
                        // raises its normal load error.
                        Error.ReportException(ex, "Exception trying to resolve dependency: " + e.Name);
                    }

                    return null;
                };

                registered = true;
            }
        }

        /// <summary>
        /// Filters by file-name prefix, so any DLL whose name starts with either word matches.
        /// </summary>
        public static FileInfo[] GetRuntimeRequiredDlls()
        {
            return GetDllsFromBinaryDirectory()
                .Where(dll => dll.Name.StartsWith("Newtonsoft") ||
                              dll.Name.StartsWith("Autofac")).ToArray();
        }

        public static void LoadTestStudioThemeDll()
        {
            var themeDll = GetDllsFromBinaryDirectory().FirstOrDefault(fi => fi.Name == "Telerik.TestStudio.Theme.dll");

            if (themeDll != null)
                Assembly.LoadFile(themeDll.FullName);
        }

        private static IList<FileInfo> GetDllsFromBinaryDirectory()
        {
            var dlls = new List<FileInfo>();

            if (Directory.Exists(RegistryConstants.BinPath))
            {
                var dllsDi = new DirectoryInfo(RegistryConstants.BinPath);
                dlls.AddRange(dllsDi.GetFiles("*.dll"));
            }
            return dlls;
        }

        private static IList<FileInfo> GetDllsFromTFSDirectory()
        {
            var dlls = new List<FileInfo>();

            if (Directory.Exists(RegistryConstants.BinPath))
            {
                string tfsDir = Path.Combine(RegistryConstants.BinPath, "Plugins", "TFS");
                if (Directory.Exists(tfsDir))
                {
                    var dllsDi = new DirectoryInfo(tfsDir);
                    dlls.AddRange(dllsDi.GetFiles("*.dll"));
                }
            }

            return dlls;
        }
    }
}
