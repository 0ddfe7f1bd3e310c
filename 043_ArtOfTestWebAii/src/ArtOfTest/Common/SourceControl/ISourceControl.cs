using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace ArtOfTest.Common.SourceControl
{
  /// <summary>
  /// Keeps different conflict reasons
  /// </summary>
  public enum ConflictReason
  {
    /// <summary>
    /// No conflict
    /// </summary>
    None,
    /// <summary>
    /// Local copy is stale and has to be updated before updates can be commited
    /// </summary>
    StaleLocalCopy,
    /// <summary>
    /// An outstanding merge conflict exists that need to be resolved first.
    /// </summary>
    UnresolvedMergeConflict,
    /// <summary>
    /// The operation was canceled by the user
    /// </summary>
    CanceledManually
  }

  /// <summary>
  /// Contract for source control server automation
  /// </summary>
  public interface ISourceControl
  {
    /// <summary>
    /// Error returned from last operation
    /// </summary>
    string ErrorMessage
    {
      // Holds the message of the last operation only, so read it right after the failing call.
      get;
    }

    /// <summary>
    /// Try to connect to server
    /// </summary>
    bool ConnectToServer(IServerInfo server);

    /// <summary>
    /// Disconnect from server
    /// </summary>
    bool DisconnectFromServer();

    /// <summary>
    /// Check if connection is open
    /// </summary>
    bool IsConnected
    {
      get;
    }

    /// <summary>
    /// Create new repository
    /// </summary>
    bool CreateRepository();

    /// <summary>
    /// Fetch repositories on server
    /// </summary>
    IRepositoryInfo[] QueryRepositories();

    /// <summary>
    /// Attach to a repository
    /// </summary>
    bool AttachToRepository(IRepositoryInfo repository);

    /// <summary>
    /// Delete a repository
    /// </summary>
    bool DeleteRepository(IRepositoryInfo repository);

    /// <summary>
    /// Query string array of project paths
    /// </summary>
    string[] QueryProjects(IRepositoryInfo repository);

    /// <summary>
    /// Query the contents of a Server folder
    /// </summary>
    ServerItemInfo[] QueryFolderContents(IRepositoryInfo repository, string folderPath);

    /// <summary>
    /// Query the local path for a given server path
    /// </summary>
    string QueryLocalPathForServerPath(IRepositoryInfo repository, string path);

    /// <summary>
    /// Add files to Server control
    /// </summary>
    bool AddFiles(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Remove files added to server control
    /// </summary>
    bool RemoveFiles(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Rename a file
    /// </summary>
    bool RenameFile(IRepositoryInfo repository, string oldFile, string newFile);

    /// <summary>
    /// Commit local changes to Server. This method
    /// should fail if there are conflicts.
    /// </summary>
    ConflictInfo[] CommitRevision(IRepositoryInfo repository, string comment, BackgroundWorker worker, params string[] files);
    
    /// <summary>
    /// Get the latest files from repository
    /// </summary>
    ConflictInfo[] GetLatest(IRepositoryInfo repository);

    /// <summary>
    /// get the latest files from repository
    /// </summary>
    ConflictInfo[] GetLatest(IRepositoryInfo repository, bool shouldOverride, params string[] files);

    /// <summary>
    /// Get latest from repository over writing same files
    /// </summary>
    ConflictInfo[] GetLatestOverwriteAll(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Get a specific version
    /// </summary>
    ConflictInfo[] GetRevision(IRepositoryInfo respository, RevisionInfo revision, params string[] files);
    
    /// <summary>
    /// Query local revisions of the selected directory
    /// </summary>
    RevisionInfo[] QueryRevisions(IRepositoryInfo repository);

    /// <summary>
    /// Query conflicts in a given repository
    /// </summary>
    ConflictInfo[] QueryConflicts(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Set a label to a specific revision
    /// </summary>
    bool SetLabel(IRepositoryInfo repository, RevisionInfo revision, string label);

    /// <summary>
    /// Get history of a specific file
    /// </summary>
    HistoryInfo[] GetHistory(IRepositoryInfo repository, string file);

    /// <summary>
    /// Lock of a file
    /// </summary>
    bool SetLock(IRepositoryInfo repository, LockInfo lockInfo);

    /// <summary>
    /// Checkout file for editing
    /// </summary>
    bool Checkout(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Query pending changed on the repository on the server
    /// </summary>
    PendingChangeInfo[] QueryPendingChanges(IRepositoryInfo repository);

    /// <summary>
    /// Same query limited to the given files.
    /// </summary>
    PendingChangeInfo[] QueryPendingChanges(IRepositoryInfo repository, params string[] files);
    /// <summary>
    /// Revert pending changes for a selected file
    /// </summary>
    bool UndoPendingChanges(IRepositoryInfo repository, params string[] files);

    /// <summary>
    /// Queries the status for a given set of files
    /// </summary>
    Dictionary<string, SourceControlStatus> QueryStatus(IRepositoryInfo repository, string[] filenames);

    /// <summary>
    /// Queries the status for that file
    /// </summary>
    SourceControlStatus QueryStatus(IRepositoryInfo repository, string filename);

    /// <summary>
    /// Reconciles Offline Changes by synchronizing the local copy with the server copy
    /// This should typically be called after the server connection has been re-acquired
    /// </summary>
    /// <param name="repository">the repository to reconcile offline changes for</param>
    void ReconcileOfflineChanges(IRepositoryInfo repository, List<string> files);

    /// <summary>
    /// Get build client interface to work with build
    /// </summary>
    IBuildClientManager BuildClientManager { get; }
  }
}
