using ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Provides access to build server information
  /// </summary>
  public interface IBuildClientManager
  {
    /// <summary>
    /// Gets the source control projects
    /// </summary>
    ISourceProject[] GetAllSourceControlProjects();

    /// <summary>
    /// Gets the build definitions.
    /// </summary>
    /// <param name="sourceProject">The source project.</param>
    /// <returns>Array of build definitions</returns>
    IBuildDef[] GetBuildDefinitions(ISourceProject sourceProject);
  }
}
