/*
 * Loads source control servers from a plug-in assembly in the Plugins folder under
 * RegistryConstants.BinPath and returns them through the ISourceControl and ServerInfo contracts.
 * GetServer and GetServerInfo map a SourceControlType to a type name inside the plug-in, which
 * LoadPluginType finds by reflection. Only SourceControlType.TFS leads to a plug-in; every other
 * value gives null. While GetServer creates the server and first reads from it, a process-wide
 * AssemblyResolve handler is attached, so that dependencies that fail to bind at the requested
 * version can be retried at other versions. Failures are traced and returned as null plus an error
 * message, except when GetServerInfo invokes the constructor, which has no catch.
 */
namespace ArtOfTest.Common.SourceControl
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// The only state is the AssemblyResolve subscription. GetServer adds it before building the
    /// plug-in and removes it afterwards, and the handler itself removes and re-adds it while it
    /// loads.
    /// </summary>
    internal static class SourceControlFactory
    {
        /// <summary>
        /// The file name is relative to the Plugins folder, and GetServerInfo loads its type from
        /// the same file.
        /// </summary>
        private const string TFS_ASSEMBLY_NAME = "Telerik.TestStudio.Plugins.dll";
        private const string ERROR_MSG = "Unable to load source control plugin.";

        public static ISourceControl GetServer(SourceControlType serverType)
        {
            string error;
            // The error text is discarded, so callers of this overload see only null on failure.
            return GetServer(serverType, out error);
        }

        public static ISourceControl GetServer(SourceControlType serverType, out string error)
        {
            switch (serverType)
            {
                case SourceControlType.None:
                    error = "No source control type selected.";
                    return null;
                case SourceControlType.TFS:

                    try
                    {
                        // The handler is attached before loading, so binding failures while
                        // loading, creating and first touching the server reach it. The finally
                        // block detaches it on every return and exception path.
                        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                        Type t;
                        t = LoadPluginType(TFS_ASSEMBLY_NAME, "ArtOfTest.Common.TFSClient.TFSServer", out error);
                       
                        // If LoadPluginType returned null, CreateInstance throws
                        // ArgumentNullException. The general catch handles it and replaces the
                        // error with ERROR_MSG.
                        ISourceControl tfs = (ISourceControl)Activator.CreateInstance(t);
                        // The value is unused, but the read happens while the resolve handler is
                        // attached, and anything it throws is caught below, giving null.
                        var connected = tfs.IsConnected;
                        error = string.Empty;
                        return tfs;
                    }
                    catch (System.IO.FileNotFoundException ex)
                    {
                        // This catch comes before the general one so that a missing dependency
                        // gets its own message.
                        error = "Unable to load source control plugin. Please install either Team Explorer or Visual Studio.";
                        TraceInfo.Framework.ReportException(ex, "Error loading TFS server because of missing components.");
                        return null;
                    }
                    catch (Exception ex)
                    {
                        error = ERROR_MSG;
                        TraceInfo.Framework.ReportException(ex, "Error loading TFS server.");
                        return null;
                    }

                    finally
                    {
                        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                    }

                default:
                    error = ERROR_MSG;
                    return null;
            }
        }

        /// <summary>
        /// The server as the project's source control provider uses it: null with error set when the
        /// plug-in can't be loaded or its server is not an ITestStudioSourceControl. The server takes the
        /// credentials kept for the project. repositoryPath (the local repository of the project) is not needed by
        /// the TFS server, the only one the factory loads.
        /// </summary>
        public static ITestStudioSourceControl GetServer(SourceControlType serverType, out string error, Guid projectId, string repositoryPath)
        {
            // Errors and null come from the basic overload unchanged.
            ISourceControl server = GetServer(serverType, out error);
            if (server == null)
            {
                return null;
            }

            // The as-cast gives null for servers that don't implement the interface; the trace
            // names the concrete type.
            ITestStudioSourceControl tsServer = server as ITestStudioSourceControl;
            if (tsServer == null)
            {
                TraceInfo.Framework.WriteLine(string.Format("{0} {1} does not support the project's source control.", ERROR_MSG, server.GetType().FullName));
                error = ERROR_MSG;
                return null;
            }

            // With Guid.Empty, the server is returned without applying any project credentials.
            if (projectId != Guid.Empty)
            {
                tsServer.UpdatePerProjectCredentialsSettings(projectId);
            }

            return tsServer;
        }

        /// <summary>
        /// The control that manages a repository's branches (the IDE's branch management dialog; title is its
        /// title). It would come from the source control's plug-in; the only plug-in the factory loads (TFS) has
        /// no branches to manage, so there is none (null) and the caller reports the dialog can't be loaded.
        /// </summary>
        public static object GetBranchManagementControl(SourceControlType serverType, string title)
        {
            TraceInfo.Framework.WriteLine(string.Format("No source control plug-in provides the branch management of {0}.", serverType));
            return null;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // The handler removes itself first, because a failing Assembly.Load below would
                // raise AssemblyResolve again and re-enter it without end.
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                AssemblyName name = new AssemblyName(args.Name);
                // Satellite resource requests get null from this handler instead of a load
                // attempt.
                if (name.Name.EndsWith(".resources"))
                {
                    return null;
                }

                // Only FileNotFoundException gets the version fallback below; other exceptions
                // propagate after the finally block.
                return Assembly.Load(args.Name);
            }
            catch (System.IO.FileNotFoundException)
            {
                // When VS is installed use the same versions of the assembly that come with it.
                if (args.Name.Contains("Version=10.0.0.0"))
                {
                    Assembly result = null;
                    string queryResult = string.Empty;
                    string version = "Version=9.0.0.0";
                    try
                    {
                        // Query VS2008. 
                        queryResult = ArtOfTest.Common.Utils.QueryAssemblyInfo(args.Name.Replace("Version=10.0.0.0", "Version=9.0.0.0") + ", processorArchitecture=x86");

                        if (string.IsNullOrEmpty(queryResult))
                        {
                            queryResult = ArtOfTest.Common.Utils.QueryAssemblyInfo(args.Name.Replace("Version=10.0.0.0", "Version=9.0.0.0") + ", processorArchitecture=MSIL;");
                        }

                        // Query VS2012.
                        if (string.IsNullOrEmpty(queryResult))
                        {
                            version = "Version=11.0.0.0";
                            queryResult = ArtOfTest.Common.Utils.QueryAssemblyInfo(args.Name.Replace("Version=10.0.0.0", "Version=11.0.0.0") + ", processorArchitecture=x86;");
                        }

                        if (string.IsNullOrEmpty(queryResult))
                        {
                            version = "Version=11.0.0.0";
                            queryResult = ArtOfTest.Common.Utils.QueryAssemblyInfo(args.Name.Replace("Version=10.0.0.0", "Version=11.0.0.0") + ", processorArchitecture=MSIL;");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing query leaves queryResult at its last value, so the choice
                        // below still runs.
                        TraceInfo.TestStudio.ReportException(ex);
                    }

                    if (!string.IsNullOrEmpty(queryResult))
                        result = Assembly.Load(args.Name.Replace("Version=10.0.0.0", version));
                    else
                        result = Assembly.Load(args.Name.Replace("Version=10.0.0.0", "Version=12.0.0.0"));

                    return result;
                }

                throw;
            }
            finally
            {
                // Re-adding on every exit keeps the handler attached until GetServer's finally
                // removes it.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }
        }

        public static ServerInfo GetServerInfo(SourceControlType serverType, string serverString)
        {
            switch (serverType)
            {
                case SourceControlType.None:
                    return null;

                case SourceControlType.TFS:
                    // load the assembly
                    string error;
                    // Unlike GetServer, this attaches no resolve handler. The type is built
                    // through its single-string constructor with serverString; if there is no such
                    // public constructor, GetConstructor gives null and the invoke throws out of
                    // this method.
                    var t = LoadPluginType(TFS_ASSEMBLY_NAME, "ArtOfTest.Common.TFSClient.TFSServerInfo", out error);
                    if (t == null)
                    {
                        return null;
                    }

                    // getting the constructor
                    var serverCtor = t.GetConstructor(new Type[] { typeof(string) });

                    // creating an server object
                    return (ServerInfo)serverCtor.Invoke(new object[] { serverString });

                default:
                    return null;
            }
        }

        private static Type LoadPluginType(string fileName, string typeName, out string error)
        {
            // Without BinPath there is no Plugins folder to search, so it fails before touching
            // the file system.
            if (string.IsNullOrWhiteSpace(RegistryConstants.BinPath))
            {
                TraceInfo.Framework.WriteLine(string.Format("{0} BinPath is null or empty.", ERROR_MSG));
                error = ERROR_MSG;
                return null;
            }

            try
            {
                // For BinPath "C:\App\Bin" the file is "C:\App\Bin\Plugins\" plus fileName.
                // GetFullPath resolves a relative BinPath against the current directory.
                var pluginPath = Path.Combine(RegistryConstants.BinPath, "Plugins");
                pluginPath = Path.GetFullPath(pluginPath);

                var filePath = Path.Combine(pluginPath, fileName);
                Type t = null;
                if (File.Exists(filePath))
                {
                    // The error is cleared before loading and set again only if the type is not
                    // found.
                    error = string.Empty;
                    Assembly asm = Assembly.LoadFrom(filePath);
                    // GetType returns null rather than throwing when the assembly lacks the type,
                    // which is reported as a corrupt file.
                    t = asm.GetType(typeName);

                    if (t == null)
                    {
                        TraceInfo.Framework.WriteLine(string.Format("{0} File {1} is corrupt.", ERROR_MSG, fileName));
                        error = ERROR_MSG;
                    }
                }
                else
                {
                    TraceInfo.Framework.WriteLine(string.Format("{0} File {1} is missing.", ERROR_MSG, fileName));
                    error = ERROR_MSG;
                }

                // t is null when the file is missing or lacks the type, and error then holds
                // ERROR_MSG.
                return t;
            }
            catch (Exception ex)
            {
                // Invalid path characters and assemblies that cannot be loaded end here as null.
                error = ERROR_MSG;
                TraceInfo.Framework.ReportException(ex, "Error loading source control plugin.");
                return null;
            }
        }
    }

    /// <summary>
    /// Pairs a remote source control path with its local counterpart. Both are settable after
    /// construction.
    /// </summary>
    public class SourceControlPathInfo : ISourceControlPathInfo
    {
        public SourceControlPathInfo(string remotePath, string localPath)
        {
            RemotePath = remotePath;
            LocalPath = localPath;
        }

        public string RemotePath { get; set; }

        public string LocalPath { get; set; }
    }
}
