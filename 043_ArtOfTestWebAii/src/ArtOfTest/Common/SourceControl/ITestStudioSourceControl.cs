using System;

namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Contract of a source control server as the project's source control provider uses it
  /// (SourceControlFactory.GetServer(type, out error, projectId, repositoryPath) returns it)
  /// </summary>
  public interface ITestStudioSourceControl : ISourceControl
  {
    /// <summary>
    /// Type of the server
    /// </summary>
    SourceControlType ServerType
    {
      get;
    }

    /// <summary>
    /// Name of the branch the local copy is on (null where the server has none)
    /// </summary>
    string CurrentBranch
    {
      get;
    }

    /// <summary>
    /// Whether a file added but not yet committed has its add undone before it is removed
    /// </summary>
    bool ShouldRevertAddedFilesOnRemove
    {
      get;
    }

    /// <summary>
    /// Try to connect to server for the given local path
    /// </summary>
    bool ConnectToServer(IServerInfo server, string localPath, bool promptForCredentials);

    /// <summary>
    /// Check out files for editing
    /// </summary>
    bool TFSCheckOut(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Commit local changes of the files. Returns the conflicts that stopped it.
    /// </summary>
    ConflictInfo[] Commit(IRepositoryInfo repository, string comment, params string[] files);

    /// <summary>
    /// Push committed changes to the server. Returns the server's output.
    /// </summary>
    string Push();

    /// <summary>
    /// Whether a file in the given status counts as saved to source control (its dirty flag is cleared)
    /// </summary>
    bool ShouldUpdateDirtyState(SourceControlStatus status);

    /// <summary>
    /// Use the credentials kept for the given project
    /// </summary>
    void UpdatePerProjectCredentialsSettings(Guid projectId);
  }
}
