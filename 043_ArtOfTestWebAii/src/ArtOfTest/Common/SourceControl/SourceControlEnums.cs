using System;

namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Type of an item on the server
  /// </summary>
  public enum ServerItemType
  {
    /// <summary>
    /// A file
    /// </summary>
    File = 0,
    /// <summary>
    /// A folder
    /// </summary>
    Folder = 1
  }

  /// <summary>
  /// Source control status of a file
  /// </summary>
  [Flags]
  public enum SourceControlStatus
  {
    /// <summary>
    /// Not under source control
    /// </summary>
    Uncontrolled = 1,
    /// <summary>
    /// Not modified
    /// </summary>
    Unmodified = 2,
    /// <summary>
    /// Modified locally
    /// </summary>
    LocallyModified = 4,
    /// <summary>
    /// Modified on the server
    /// </summary>
    RemotelyModified = 8,
    /// <summary>
    /// Added
    /// </summary>
    Added = 16,
    /// <summary>
    /// Deleted on the server
    /// </summary>
    RemotelyDeleted = 32,
    /// <summary>
    /// Deleted locally
    /// </summary>
    LocallyDeleted = 64,
    /// <summary>
    /// Offline
    /// </summary>
    Offline = 128,
    Latest = 256,
    /// <summary>
    /// Under source control and unchanged (the newer name of Unmodified)
    /// </summary>
    Included = Unmodified,
    /// <summary>
    /// Not yet under source control (the newer name of Uncontrolled)
    /// </summary>
    NotControlled = Uncontrolled,
    /// <summary>
    /// Has to be checked out before it is changed
    /// </summary>
    ToCheckout = 2048,
    /// <summary>
    /// Checked out to be added (the newer name of Added)
    /// </summary>
    CheckedOutForAdd = Added,
    /// <summary>
    /// In conflict with the server copy (the newer name of RemotelyModified)
    /// </summary>
    Conflicted = RemotelyModified,
    /// <summary>
    /// No state known (the project tree reads it as not under source control)
    /// </summary>
    None = 0
  }

  /// <summary>
  /// Type of the source control server
  /// </summary>
  public enum SourceControlType
  {
    /// <summary>
    /// No source control
    /// </summary>
    None = 0,
    /// <summary>
    /// Team Foundation Server
    /// </summary>
    TFS = 1,
    /// <summary>
    /// Git
    /// </summary>
    Git = 2
  }
}
