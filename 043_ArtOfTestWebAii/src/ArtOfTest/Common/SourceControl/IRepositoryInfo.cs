namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Describes a source control repository
  /// </summary>
  public interface IRepositoryInfo
  {
    /// <summary>
    /// Comment of the repository
    /// </summary>
    string Comment
    {
      get;
      set;
    }

    /// <summary>
    /// Local path of the repository
    /// </summary>
    string LocalPath
    {
      get;
      set;
    }

    /// <summary>
    /// Name of the repository
    /// </summary>
    string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Remote path of the repository
    /// </summary>
    string RemotePath
    {
      get;
      set;
    }

    /// <summary>
    /// Server that holds the repository
    /// </summary>
    IServerInfo ServerInfo
    {
      // Read-only, unlike the path and name members, so the server and type are fixed for a
      // repository.
      get;
    }

    /// <summary>
    /// Type of the source control server
    /// </summary>
    SourceControlType ServerType
    {
      get;
    }
  }
}
