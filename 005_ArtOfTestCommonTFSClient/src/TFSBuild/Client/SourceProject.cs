/*
 * Wraps a work item tracking project so the build client can expose its name and id through the
 * ArtOfTest source-project interface. Both values are read from the project when accessed.
 */
using ABuild = ArtOfTest.Common.SourceControl.Build.Client;
using T = Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    public class SourceProject : ABuild.ISourceProject
    {
        T.Project project;

        public SourceProject(T.Project project)
        {
            this.project = project;
        }

        public string Name
        {
            get { return project.Name; }
        }

        public int Id
        {
            get { return project.Id; }
        }
    }
}
