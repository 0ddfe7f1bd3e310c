namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Maps a remote path to a local path
  /// </summary>
  public interface ISourceControlPathInfo
  {
    /// <summary>
    /// Remote path
    /// </summary>
    string RemotePath
    {
      // Pairs one remote path with one local path; both are settable.
      get;
      set;
    }

    /// <summary>
    /// Local path
    /// </summary>
    string LocalPath
    {
      get;
      set;
    }
  }
}
