using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Creates the execution proxy and, when a resolver folder is given, resolves missing
    /// assemblies from that folder.
    /// </summary>
    class TestAppLoader
    {
        ITestExecuteProxy _testProxy;
        public ITestExecuteProxy TestProxy
        {
            get { return _testProxy; }
        }

        string _testOutFolder;
        /// <summary>
        /// The binaries folder on disk.
        /// </summary>
        public string BinariesFolder
        {
            get { return _testOutFolder; }
        }

        string _assemblyResolverFolder;

        public TestAppLoader(string testOutFolder, string assemblyResolverFolder)
        {
            _testOutFolder = testOutFolder;
            _assemblyResolverFolder = assemblyResolverFolder;

            _testProxy = new TestExecuteProxy();
            if (!String.IsNullOrEmpty(_assemblyResolverFolder))
            {
                // The resolve handler is hooked only when a resolver folder exists, because the
                // handler combines paths with it.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(_testApp_AssemblyResolve);
            }
        }

        Assembly _testApp_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Satellite resource assemblies are not resolved from the folder.
            AssemblyName requestedName = new AssemblyName(args.Name);
            // Satellite ".resources" assemblies return null so the runtime falls back to its own
            // lookup.
            if (requestedName.Name.EndsWith(".resources"))
            {
                return null;
            }

            string assemblyFile = Path.Combine(_assemblyResolverFolder, requestedName.Name + ".dll");
            if (!File.Exists(assemblyFile))
            {
                return null;
            }

            return Assembly.LoadFrom(assemblyFile);
        }

        /// <summary>
        /// This framework assembly is always loaded since we are sure it should always
        /// be relative to the output folder.
        /// </summary>
        internal void LoadRefAssemblies(IList<string> references, string deploymentFolder)
        {
            // Search order is: a rooted path as given, then the output folder, then the parent of
            // the deployment folder. References not found anywhere are skipped.
            string assemblyPath;
            foreach (string refAssembly in references)
            {
                assemblyPath = string.Empty;

                //check if it is a full path, then leave it as it is.
                if (Path.IsPathRooted(refAssembly))
                {
                    assemblyPath = refAssembly;
                }
                //This is important when the assembly gets referenced but it is under the binary folder.
                //It may cause locking issue on that dll, not allowing new builds.
                else if (!IsPathRelativeToOutputFolder(_testOutFolder, refAssembly, out assemblyPath))
                {
                    try
                    {
                        //Try finding the assembly relative to the deployment folder
                        string path = Path.Combine(deploymentFolder, @"..\");
                        path = Path.Combine(path, refAssembly);
                        if (File.Exists(path))
                        {
                            assemblyPath = path;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        TraceInfo.TestStudio.ReportException(e);
                        continue;
                    }
                }

                //create an assemblyname
                //load it into currentdomain
                AssemblyName name = new AssemblyName(Path.GetFileNameWithoutExtension(refAssembly));
                // The assembly name comes from the reference file name; the code base points the
                // load at the resolved path.
                name.CodeBase = "file:///" + assemblyPath;

                try
                {
                    AppDomain.CurrentDomain.Load(name);
                    TraceInfo.Framework.WriteLine("External assembly loaded into the AppDomain: {0}.", assemblyPath);
                }
                catch (Exception ex)
                {
                    // A failed load is only traced; the remaining references are still loaded.
                    TraceInfo.Framework.ReportException(ex, "Exception loading assembly with path {0}.", assemblyPath);
                }
            }
        }

        internal static bool IsPathRelativeToOutputFolder(string outFolder, string refAssembly, out string assemblyPath)
        {
            // assemblyPath is set to the combined path even when the file does not exist and false
            // is returned.
            assemblyPath = Path.Combine(outFolder, refAssembly);
            if (File.Exists(assemblyPath))
            {
                return true;
            }
            return false;
        }
    }
}
