using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.Common
{
    // This class provides shared functionality for loading dll's required by Test Studio components. It provides three services 
    // directly, and assumptions that consumers make aggressively depend on.
    // (1) Dynamically resolving dll dependencies upon demand:  It uses the AppDomain.AssemblyResolve event, which fires when an
    //     assembly dependency cannot be resolved for a requested type. At that time, it looks in our local installation path for
    //     that dll, checks the version of the requesed dependency, and attempts to resolve.
    // (2) Preloading dll's from the installation path: This is just for special cases, where we know the client (like Test
    //     Studio) has a special dll they need to load in addition to themselves (like Theming). Although these should be
    //     included in the dependencies section of the client assembly, it can sometimes not work because the log file is
    //     already loaded, so we pre-load it manually.
    // (3) Providing static information about runtime dll's (eg. dll's always needed regardless of consumer).
    // Additionally, this class implicitly assumes two things:
    // (1) All dll's from the Test Studio Bin folder are equally important and should be LoadFrom'd prior to other ."whatever"
    //     folders, implying trust. This comes from Content/Test_Execution_Assemblies/BaseDependencyDlls stuff.
    // (2) We know there now exists an explicit set of runtime dlls always required to run any Test Studio experience. These are
    //     currently "Newtonsoft*." and "Autofac*." with their required versions.
    public static class BaseDependencyLoader
    {
        /// <summary>
        /// Set only under _registrationLock and only after the AssemblyResolve handler is attached,
        /// so a second caller never adds a second handler.
        /// </summary>
        private static bool _registered = false;

        // IMPORTANT NOTE: The _registrationLock object is required due to issues with rendering
        // Theme in NDDT when an error occurred. This forced recursion
        // in ArtOfTest.Common because NDDT calls BaseDependencyLoader.LoadTestStudioThemeDll
        // which calls  BaseDependencyLoader.GetDllsFromBinaryDirectory() which then calls
        // BaseDependencyLoader.RegisterResolver(). To ensure that the resolver is not registered
        // more than once we have a static lock object in this class only.
        private static readonly object _registrationLock = new object();

        // Names of TFS assemblies whose version swap is under way on this thread.
        [ThreadStatic]
        private static HashSet<string> _tfsNamesInProgress;

        // This is to ensure we only register as the resolver once.
        public static void RegisterResolver()
        {
            // The whole check-then-register step runs under the lock; two threads calling at once
            // still attach the handler once.
            lock(_registrationLock)
            {
                if(_registered) {
                    return;
                }

                // Dlls in the bin path are guaranteed to exist before we can resolve on it. We must capture them before resolving, as
                // they can change location during registration.
                var binDirectoryDlls = GetDllsFromBinaryDirectory();

                // The handler closes over binDirectoryDlls, so dlls added to the Bin folder after
                // registration are never found by this handler.
                AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
                {
                    try {
                        // Parse the assemblyName.
                        var assemblyName = e.Name.Split(',')[0];

                        // Any name containing "Microsoft.TeamFoundation" is handled only by the
                        // version swap below and never falls through to the loaded-assembly or Bin
                        // folder lookups.
                        if(assemblyName.Contains("Microsoft.TeamFoundation"))
                        {
                            Assembly result = null;
                            if(_tfsNamesInProgress == null) {
                                _tfsNamesInProgress = new HashSet<string>();
                            }
                            if(!_tfsNamesInProgress.Add(e.Name)) {
                                return null;
                            }
                            try {

                            // Special case, handle TFS dlls. They are hard to resolve because they can have 9, 10, or 11 version numbers. The
                            // version numbers correspond to VS2008(9), VS2010(10), VS2012(11). They otherwise have identical names. This is
                            // unfortunate, because we "potentially" ship multiple versions of them, but in a no way guaranteed way. If we can
                            // locate the dlls, we handle that case with a forward/backward compatible hack -- which will usually work for the
                            // 2008/2010/2012 flavor. 
                            if(e.Name.Contains("Version=9.0.0.0")) {
                                // The swaps form a cycle: 9 maps to 10, 10 to 11 and 11 to 9. When
                                // none of these loads, the 9 swap falls back to 12 as before. A
                                // request for any other version, or for a name already being
                                // swapped on this thread, gets null here.
                                try {
                                    result = Assembly.Load(e.Name.Replace("Version=9.0.0.0", "Version=10.0.0.0"));
                                } catch(FileNotFoundException) {
                                    result = Assembly.Load(e.Name.Replace("Version=9.0.0.0", "Version=12.0.0.0"));
                                }
                            } else if(e.Name.Contains("Version=10.0.0.0")) {
                                result = Assembly.Load(e.Name.Replace("Version=10.0.0.0", "Version=11.0.0.0"));
                            }
                            else if(e.Name.Contains("Version=11.0.0.0"))
                            {
                                result = Assembly.Load(e.Name.Replace("Version=11.0.0.0", "Version=9.0.0.0"));
                            }
                            } finally {
                                _tfsNamesInProgress.Remove(e.Name);
                            }
                            // A null result tells the runtime this handler could not resolve the
                            // name, and it reports the load failure.
                            return result;
                        }

                        // Check if we've loaded the requested component.
                        var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName.Split(',')[0] == assemblyName);
                        // Only the simple name is compared, so an already loaded assembly of any
                        // version satisfies the request.
                        if(assembly != null){
                            return assembly; // Convenient return for if we've already loaded the assembly.
                        }

                        // Check if it the assembly is really a dll in our Bin folder. If so, we should load it.
                        var assemlyDllName = assemblyName + ".dll";
                        // The match is exact and case-sensitive against "<simple name>.dll". Names
                        // that differ only in case return null.
                        var dllFile = binDirectoryDlls.FirstOrDefault(dll => dll.Name == assemlyDllName);
                        if(dllFile == null) {
                            return null;
                        }

                        // Return the assembly by loading it from file. Our assumption is that any reference to our dlls is compatible-backward/forward.
                        return Assembly.LoadFile(dllFile.FullName);
                    } catch(Exception ex) {
                        // Any exception is logged and turned into null, so it never escapes from
                        // the resolve event.
                        TraceInfo.Error.ReportException(ex, "Exception trying to resolve dependency: " + e.Name);
                        return null;
                    }
                };
                _registered = true;
            }
        }

        // This returns an array of all runtime required dlls. Any call to this puts a commitment in our codefor having shipped
        // these particular dlls very explicitly. These are typically dependencies of "third party" dlls, already shipped,
        // but never explictly relied upon.
        public static FileInfo[] GetRuntimeRequiredDlls()
        {
            // The result can be empty when BinPath is unset or missing. Matching uses a
            // case-sensitive prefix, so "Newtonsoft.Json.dll" and "Autofac.dll" both match.
            var requiredDlls = GetDllsFromBinaryDirectory()
                .Where(dll => (dll.Name.StartsWith("Newtonsoft") ||
                              dll.Name.StartsWith("Autofac")))
                .ToArray();
            return requiredDlls;
        }

        // Loads the special "TestStudio" Theme dll up, if it exists.
        public static void LoadTestStudioThemeDll()
        {
            var pluginDll = GetDllsFromBinaryDirectory()
                .FirstOrDefault(fi => fi.Name == "Telerik.TestStudio.Theme.dll");

            if(pluginDll != null) {
                // LoadFile loads by path even if an assembly with the same identity is already
                // loaded. Calling this twice may load the file twice.
                Assembly.LoadFile(pluginDll.FullName);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when BinPath is null or the folder does not exist.
        /// Only the top level of the folder is listed.
        /// </summary>
        private static IList<FileInfo> GetDllsFromBinaryDirectory()
        {
            var dlls = new List<FileInfo>();
            // Directory.Exists returns false for a null path, so a missing BinPath registry value
            // leads to an empty list rather than an exception.
            if(Directory.Exists(RegistryConstants.BinPath)) {
                var dir = new DirectoryInfo(RegistryConstants.BinPath);
                dlls.AddRange(dir.GetFiles("*.dll"));;
            }

            return dlls;
        }
    }
}
