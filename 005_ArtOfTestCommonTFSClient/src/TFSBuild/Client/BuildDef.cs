/*
 * Wraps a Team Foundation build definition in the ArtOfTest build-definition interface, exposing
 * its name and turning each build the definition reports into a BuildDet wrapper.
 */
using System.Collections.Generic;

using ABuild=ArtOfTest.Common.SourceControl.Build.Client;


namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    using TFSBuild = Microsoft.TeamFoundation.Build.Client;
    public class BuildDef : ABuild.IBuildDef
    {
        TFSBuild.IBuildDefinition defObject;

        public string Name
        {
            get { return defObject.Name; }
        }

        public BuildDef(TFSBuild.IBuildDefinition definition)
        {
            defObject = definition;
        }

        /// <summary>
        /// Queries the builds.
        /// </summary>
        /// <returns>A List of Build objects</returns>
        public List<ABuild.IBuildDet> QueryBuilds()
        {
            // The server is queried again on every call and nothing is cached; each returned
            // BuildDet keeps a reference to its build detail and reads from it when accessed.
            TFSBuild.IBuildDetail[] builds = defObject.QueryBuilds();
            List<ABuild.IBuildDet> ret = new List<ABuild.IBuildDet>();

            foreach (TFSBuild.IBuildDetail build in builds)
            {
                BuildDet det = new BuildDet(build);
                ret.Add(det);
            }

            return ret;
        }

        
    }
}
