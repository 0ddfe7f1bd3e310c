/*
 * Contract for a source control backend. A caller connects to a server, creates, queries or
 * attaches to a repository, and then works with folders, files, revisions, history, locks and
 * pending changes. Most file operations take a RepositoryInfo naming the repository they act on.
 * Commit, get-latest, get-revision and conflict queries return ConflictInfo arrays, while simpler
 * actions return a bool. Build data is reached through BuildClientManager.
 */
using System.Collections.Generic;

namespace ArtOfTest.Common.SourceControl
{
    interface ISourceControl
    {
        string ErrorMessage { get; }
        bool ConnectToServer(ServerInfo server);
        bool DisconnectFromServer();        
        bool IsConnected { get; }
        
        bool CreateRepository();
        
        RepositoryInfo[] QueryRepositories();        
        bool AttachToRepository(RepositoryInfo repository);
        bool DeleteRepository(RepositoryInfo repository);
        
        string[] QueryProjects(RepositoryInfo repository);
        
        ServerItemInfo[] QueryFolderContents(RepositoryInfo repository, string folderPath);
        string QueryLocalPathForServerPath(RepositoryInfo repository, string path);
        
        bool AddFiles(RepositoryInfo repository, params string[] files);
        bool RemoveFiles(RepositoryInfo repository, params string[] files);
        bool RenameFile(RepositoryInfo repository, string oldFile, string newFile);
        
        ConflictInfo[] CommitRevision(RepositoryInfo repository, 
            string comment, 
            params string[] files);

        /// <summary>
        /// The first overload names only the repository; the second also takes the files to fetch.
        /// </summary>
        ConflictInfo[] GetLatest(RepositoryInfo repository);
        ConflictInfo[] GetLatest(RepositoryInfo repository, params string[] files);
        
        ConflictInfo[] GetRevision(RepositoryInfo respository, RevisionInfo revision, params string[] files);
        RevisionInfo[] QueryRevisions(RepositoryInfo repository);
        ConflictInfo[] QueryConflicts(RepositoryInfo repository, params string[] files);
        
        bool SetLabel(RepositoryInfo repository, RevisionInfo revision, string label);
        
        HistoryInfo[] GetHistory(RepositoryInfo repository, string file);

        bool SetLock(RepositoryInfo repository, LockInfo lockInfo);
        bool Checkout(RepositoryInfo repository, params string[] files);        

        PendingChangeInfo[] QueryPendingChanges(RepositoryInfo repository);
        PendingChangeInfo[] QueryPendingChanges(RepositoryInfo repository, params string[] files);        
        bool UndoPendingChanges(RepositoryInfo repository, params string[] files);

        /// <summary>
        /// The batch form returns a dictionary keyed by file name; the single form returns one
        /// SourceControlStatus, a flags value that can hold several bits at once.
        /// </summary>
        Dictionary<string, SourceControlStatus> QueryStatus(RepositoryInfo repository, string[] filenames);
        SourceControlStatus QueryStatus(RepositoryInfo repository, string filename);
            
        /// <summary>
        /// Takes a List rather than a params array, so the caller has to build the list first.
        /// </summary>
        void ReconcileOfflineChanges(RepositoryInfo repository, List<string> files);

        IBuildClientManager BuildClientManager { get; }
    }
}
