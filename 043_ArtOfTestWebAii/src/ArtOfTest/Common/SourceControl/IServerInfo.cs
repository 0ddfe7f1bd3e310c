namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Describes a source control server
  /// </summary>
  public interface IServerInfo
  {
    /// <summary>
    /// Address of the server
    /// </summary>
    string ServerAddress
    {
      // The only member needed to describe a server here.
      get;
    }
  }
}
