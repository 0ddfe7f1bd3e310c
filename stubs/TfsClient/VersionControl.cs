// Stands in for Microsoft.TeamFoundation.VersionControl.Client (2008): the members the plug-in
// calls. A VersionControlServer only comes from a connected team server, and none can be had here,
// so its operations and a workspace's are declared and refuse with the no-server error.
using System;
using System.Collections;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public enum RecursionType { None, OneLevel, Full }

    public enum ItemType { Any, Folder, File }

    public enum DeletedState { NonDeleted, Deleted, Any }

    [Flags]
    public enum GetOptions { None = 0, Overwrite = 1, GetAll = 2, Preview = 4, Remap = 8 }

    [Flags]
    public enum ChangeType { None = 1, Add = 2, Edit = 4, Encoding = 8, Rename = 16, Delete = 32, Undelete = 64, Branch = 128, Merge = 256, Lock = 512 }

    public enum Resolution { None, AcceptMerge, AcceptTheirs, AcceptYours, DeleteConflict }

    public class WorkspaceNotFoundException : Exception { }

    public class ItemNotMappedException : Exception { }

    public class RepositoryNotFoundException : Exception { }

    public class CheckinException : Exception { }

    public class Failure
    {
        public string Message { get; set; }

        public override string ToString()
        {
            return this.Message;
        }
    }

    public abstract class VersionSpec
    {
        public static readonly VersionSpec Latest = new LatestVersionSpec();
    }

    public sealed class LatestVersionSpec : VersionSpec { }

    public class ItemSpec
    {
        public ItemSpec(string item, RecursionType recursionType)
        {
            this.Item = item;
            this.RecursionType = recursionType;
        }

        public string Item { get; private set; }

        public RecursionType RecursionType { get; private set; }
    }

    public class Item
    {
        public string ServerItem { get; set; }

        public ItemType ItemType { get; set; }

        public int ItemId { get; set; }
    }

    public class ItemSet
    {
        public Item[] Items { get; set; } = new Item[0];
    }

    public class Change
    {
        public Item Item { get; set; }
    }

    public class Changeset
    {
        public Change[] Changes { get; set; } = new Change[0];
    }

    public class GetStatus
    {
        public bool NoActionNeeded { get; set; }

        public int NumConflicts { get; set; }
    }

    public class PendingChange
    {
        public ChangeType ChangeType { get; set; }

        public string LocalItem { get; set; }
    }

    public class PendingSet
    {
        public PendingChange[] PendingChanges { get; set; } = new PendingChange[0];
    }

    public class Conflict
    {
        public string YourServerItem { get; set; }

        public string SourceLocalItem { get; set; }

        public bool CanMergeContent { get; set; }

        public Resolution Resolution { get; set; }

        public bool IsResolved { get; set; }

        public string BriefMessage { get; set; }

        public string GetBriefMessage()
        {
            return this.BriefMessage;
        }
    }

    public class WorkingFolder
    {
        public WorkingFolder(string serverItem, string localItem)
        {
            this.ServerItem = serverItem;
            this.LocalItem = localItem;
        }

        public string ServerItem { get; private set; }

        public string LocalItem { get; private set; }
    }

    public class WorkspaceInfo
    {
        public string Name { get; set; }
    }

    public class Workstation
    {
        public static Workstation Current { get; } = new Workstation();

        public WorkspaceInfo[] QueryLocalWorkspaceInfo(VersionControlServer sourceControl, string workspaceName, string workspaceOwner)
        {
            throw NoServer.Error();
        }
    }

    public class TeamProject
    {
        public Microsoft.TeamFoundation.Client.TeamFoundationServer TeamFoundationServer { get; set; }

        public string ServerItem { get; set; }
    }

    public class Workspace
    {
        public string Name { get; set; }

        public string Comment { get; set; }

        public VersionControlServer VersionControlServer { get; set; }

        public int PendAdd(string path) { throw NoServer.Error(); }

        public int PendAdd(string[] paths) { throw NoServer.Error(); }

        public int PendEdit(string[] paths) { throw NoServer.Error(); }

        public int PendDelete(string path) { throw NoServer.Error(); }

        public int PendDelete(string[] paths, RecursionType recursion) { throw NoServer.Error(); }

        public int PendRename(string oldPath, string newPath) { throw NoServer.Error(); }

        public int CheckIn(PendingChange[] changes, string comment) { throw NoServer.Error(); }

        public int Undo(PendingChange[] changes) { throw NoServer.Error(); }

        public GetStatus Get() { throw NoServer.Error(); }

        public GetStatus Get(string[] items, VersionSpec version, RecursionType recursion, GetOptions options) { throw NoServer.Error(); }

        public Conflict[] QueryConflicts(string[] paths, bool recursive) { throw NoServer.Error(); }

        public bool MergeContent(Conflict conflict, bool useExternalMergeTool) { throw NoServer.Error(); }

        public void ResolveConflict(Conflict conflict) { throw NoServer.Error(); }

        public PendingSet[] QueryPendingSets(string[] items, RecursionType recursion, string queryWorkspaceName, string queryWorkspaceOwner, bool includeDownloadInfo) { throw NoServer.Error(); }

        public PendingChange[] GetPendingChanges(string[] items) { throw NoServer.Error(); }

        public PendingChange[] GetPendingChanges(string[] items, RecursionType recursion) { throw NoServer.Error(); }

        public string GetServerItemForLocalItem(string localItem) { throw NoServer.Error(); }

        public string TryGetServerItemForLocalItem(string localItem) { throw NoServer.Error(); }

        public string GetLocalItemForServerItem(string serverItem) { throw NoServer.Error(); }

        public string TryGetLocalItemForServerItem(string serverItem) { throw NoServer.Error(); }

        public WorkingFolder TryGetWorkingFolderForLocalItem(string localItem) { throw NoServer.Error(); }

        public void CreateMapping(WorkingFolder workingFolder) { throw NoServer.Error(); }
    }

    public delegate void AfterWorkItemsUpdatedEventHandler(object sender, WorkItemsUpdateEventArgs e);
    public delegate void BeforeWorkItemsUpdateEventHandler(object sender, WorkItemsUpdateEventArgs e);
    public delegate void ProcessingChangeEventHandler(object sender, ProcessingChangeEventArgs e);
    public delegate void WorkspaceCancelEventHandler(object sender, WorkspaceCancelEventArgs e);
    public delegate void CommitCheckinEventHandler(object sender, CommitCheckinEventArgs e);
    public delegate void CommitShelvesetEventHandler(object sender, CommitShelvesetEventArgs e);
    public delegate void ConflictEventHandler(object sender, ConflictEventArgs e);
    public delegate void WorkspaceEventHandler(object sender, WorkspaceEventArgs e);
    public delegate void DeletedShelvesetEventHandler(object sender, DeletedShelvesetEventArgs e);
    public delegate void GettingEventHandler(object sender, GettingEventArgs e);
    public delegate void MergeEventHandler(object sender, MergeEventArgs e);
    public delegate void PendingChangeEventHandler(object sender, PendingChangeEventArgs e);
    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
    public delegate void OperationEventHandler(object sender, OperationEventArgs e);
    public delegate void ResolvedConflictEventHandler(object sender, ResolvedConflictEventArgs e);
    public delegate void UnshelveShelvesetEventHandler(object sender, UnshelveShelvesetEventArgs e);
    public delegate void WorkItemUpdatedEventHandler(object sender, WorkItemUpdatedEventArgs e);

    public class WorkItemsUpdateEventArgs : EventArgs { }
    public class ProcessingChangeEventArgs : EventArgs { }
    public class WorkspaceCancelEventArgs : EventArgs { }
    public class CommitCheckinEventArgs : EventArgs { }
    public class CommitShelvesetEventArgs : EventArgs { }
    public class ConflictEventArgs : EventArgs { }
    public class WorkspaceEventArgs : EventArgs { }
    public class DeletedShelvesetEventArgs : EventArgs { }
    public class GettingEventArgs : EventArgs { }
    public class MergeEventArgs : EventArgs { }
    public class PendingChangeEventArgs : EventArgs { }
    public class OperationEventArgs : EventArgs { }
    public class ResolvedConflictEventArgs : EventArgs { }
    public class UnshelveShelvesetEventArgs : EventArgs { }
    public class WorkItemUpdatedEventArgs : EventArgs { }

    public class ExceptionEventArgs : EventArgs
    {
        public Failure Failure { get; set; }

        public Exception Exception { get; set; }
    }

    public class VersionControlServer
    {
        public event AfterWorkItemsUpdatedEventHandler AfterWorkItemsUpdated;
        public event ProcessingChangeEventHandler BeforeCheckinPendingChange;
        public event WorkspaceCancelEventHandler BeforeDeleteWorkspace;
        public event ProcessingChangeEventHandler BeforeShelvePendingChange;
        public event BeforeWorkItemsUpdateEventHandler BeforeWorkItemsUpdate;
        public event CommitCheckinEventHandler CommitCheckin;
        public event CommitShelvesetEventHandler CommitShelveset;
        public event ConflictEventHandler Conflict;
        public event WorkspaceEventHandler CreatedWorkspace;
        public event DeletedShelvesetEventHandler DeletedShelveset;
        public event WorkspaceEventHandler DeletedWorkspace;
        public event GettingEventHandler Getting;
        public event MergeEventHandler Merging;
        public event PendingChangeEventHandler NewPendingChange;
        public event ExceptionEventHandler NonFatalError;
        public event OperationEventHandler OperationFinished;
        public event OperationEventHandler OperationStarting;
        public event ResolvedConflictEventHandler ResolvedConflict;
        public event PendingChangeEventHandler UndonePendingChange;
        public event UnshelveShelvesetEventHandler UnshelveShelveset;
        public event WorkspaceEventHandler UpdatedWorkspace;
        public event WorkItemUpdatedEventHandler WorkItemUpdated;

        public TeamProject[] GetAllTeamProjects(bool refresh) { throw NoServer.Error(); }

        public Workspace TryGetWorkspace(string localPath) { throw NoServer.Error(); }

        public Workspace GetWorkspace(WorkspaceInfo workspaceInfo) { throw NoServer.Error(); }

        public Workspace GetWorkspace(string workspaceName, string workspaceOwner) { throw NoServer.Error(); }

        public Workspace CreateWorkspace(string name, string owner, string comment, WorkingFolder[] mappings) { throw NoServer.Error(); }

        public bool DeleteWorkspace(string workspaceName, string workspaceOwner) { throw NoServer.Error(); }

        public ItemSet GetItems(string path, RecursionType recursion) { throw NoServer.Error(); }

        public ItemSet GetItems(string path, VersionSpec version, RecursionType recursion) { throw NoServer.Error(); }

        public ItemSet[] GetItems(ItemSpec[] itemSpecs, VersionSpec version, DeletedState deletedState, ItemType itemType) { throw NoServer.Error(); }

        public Item GetItem(string path) { throw NoServer.Error(); }

        public bool ServerItemExists(string path, ItemType itemType) { throw NoServer.Error(); }

        public IEnumerable QueryHistory(string path, VersionSpec version, int deletionId, RecursionType recursion, string user,
            VersionSpec versionFrom, VersionSpec versionTo, int maxCount, bool includeChanges, bool slotMode)
        {
            throw NoServer.Error();
        }
    }
}
