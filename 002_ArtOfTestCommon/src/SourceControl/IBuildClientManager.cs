/*
 * Lists source control projects, then the build definitions for a project passed in, such as one
 * from that list.
 */
using ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.SourceControl
{
    public interface IBuildClientManager
    {
        ISourceProject[] GetAllSourceControlProjects();
        IBuildDef[] GetBuildDefinitions(ISourceProject sourceProject);
    }
}
