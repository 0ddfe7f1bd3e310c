/*
 * Gives the ArtOfTest source-control layer access to Team Foundation builds. The internal
 * constructor takes a connected TeamFoundationServer and fetches its build service once. Projects
 * come from the work item store, and build definitions come from the build service; each is
 * wrapped in the adapter types. With the public parameterless constructor both fields stay null:
 * the project query then returns an empty array and GetBuildDefinitions throws.
 */
using System;

using System.Collections.Generic;

using ArtOfTest.Common.TFSClient.TFSBuild.Client;

using TFSBuild = Microsoft.TeamFoundation.Build;

using T=Microsoft.TeamFoundation.WorkItemTracking.Client;
using ASourceControl = ArtOfTest.Common.SourceControl;
using Microsoft.TeamFoundation.Build.Client;
using Microsoft.TeamFoundation.Client;
using ABuild = ArtOfTest.Common.SourceControl.Build;
using ABClient = ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.TFSClient
{
    public class TFSBuildClientManager : ASourceControl.IBuildClientManager
    {
        TeamFoundationServer tfsServer = null;

        IBuildServer buildServer = null;

        public TFSBuildClientManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSBuildClientManager"/> class.
        /// </summary>
        internal TFSBuildClientManager(TeamFoundationServer server)
        {
            this.tfsServer = server;
            // The build service is fetched once here and reused by every GetBuildDefinitions call.
            buildServer = (IBuildServer)tfsServer.GetService(typeof(IBuildServer));

            T.WorkItemStore store = (T.WorkItemStore)tfsServer.GetService(typeof(T.WorkItemStore));


        }


        public ABClient.ISourceProject[] GetAllSourceControlProjects()
        {
            try
            {
                // The work item store is fetched again on each call rather than held in a field.
                T.WorkItemStore store = (T.WorkItemStore)tfsServer.GetService(typeof(T.WorkItemStore));

                T.ProjectCollection collection = store.Projects;
                List<ABClient.ISourceProject> projs = new List<ABuild.Client.ISourceProject>();
                foreach (T.Project project in collection)
                {
                    projs.Add(new SourceProject(project));
                }

                return projs.ToArray();
            }
            catch
            {
                // Any failure, including a missing server or store, gives an empty array instead
                // of an exception, so callers cannot tell "no projects" apart from "query failed".
                return new List<ABClient.ISourceProject>().ToArray();
            }
        }

        public ABClient.IBuildDef[] GetBuildDefinitions(ABClient.ISourceProject sourceProject)
        {
            // Definitions are looked up using the project's name as the team project. Unlike the
            // project query, failures here reach the caller.
            IBuildDefinition[] buildDefs = buildServer.QueryBuildDefinitions(sourceProject.Name);
            List<ABClient.IBuildDef> defs = new List<ABuild.Client.IBuildDef>();

            
            foreach (IBuildDefinition def in buildDefs)
            {
                BuildDef buildDef = new BuildDef(def);
                defs.Add(buildDef);
            }

            return defs.ToArray();
        }


        /// <summary>
        /// Returns the server passed to the internal constructor; it is null for instances made
        /// with the public constructor.
        /// </summary>
        internal TeamFoundationServer Provider
        {
            get { return tfsServer; }
        }


        #region -handler.

        /// <summary>
        /// The handler removes itself from AppDomain.AssemblyResolve before loading, so it handles
        /// at most one failed bind and cannot re-enter itself if the Load inside it fails to bind
        /// again.
        /// </summary>
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve(
           object sender,
           ResolveEventArgs args)
        {
            // This handler is called only when the common language
            // runtime tries to bind to the assembly and fails.

            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            // Load the assembly with the version number raised from 9.0.0.0 to 10.0.0.0.
            System.Reflection.Assembly MyAssembly = System.Reflection.Assembly.Load(args.Name.Replace("Version=9.0.0.0", "Version=10.0.0.0"));

            // Return the loaded assembly.
            return MyAssembly;
        }

        #endregion
    }
}
