using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.SourceControl;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.Build.Client;
using System.Collections;
using System.Reflection;
using System.Linq;
using System.ComponentModel;
using ArtOfTest.Common;

namespace ArtOfTest.Common.TFSClient
{
    /// <summary>
    /// Holds at most one server connection at a time, in _server and _vcs. Everything about a
    /// particular repository (workspace, paths, names) is kept on the TFSRepositoryInfo passed to
    /// each call and not in this class, so one connected instance can serve several repositories in
    /// turn.
    /// </summary>
    class TFSServer : ITestStudioSourceControl
    {
        /// <summary>
        /// Set by ConnectToServer, disposed and cleared by DisconnectFromServer, and handed to
        /// TFSBuildClientManager when the build client is resolved. It can be non-null while _vcs
        /// is null, for example after authentication succeeded but the version control service
        /// could not be obtained; IsConnected is false in that state.
        /// </summary>
        private TeamFoundationServer _server = null;
        /// <summary>
        /// The version control service of _server. A null value is the usual sign of "not
        /// connected": IsConnected checks it, and the event subscriptions in the operation methods
        /// dereference it.
        /// </summary>
        private VersionControlServer _vcs = null;
        /// <summary>
        /// Written only by _vcs_NonFatalError. AddFiles and Checkout set it to null just before
        /// their pend call and look at it afterwards, so a non-null value there means the server
        /// reported a non-fatal failure during that call. It is only traced; the methods' return
        /// values do not depend on it.
        /// </summary>
        private Failure _lastFailure = null;
        /// <summary>
        /// Written by ConnectToServer when it returns false after a null server from the factory,
        /// an exception while connecting or authenticating, or a missing version control service. A
        /// later successful connection does not reset it, so it is meaningful only right after a
        /// false return.
        /// </summary>
        private string _errorMessage = string.Empty;
        /// <summary>
        /// Cache behind BuildClientManager. It stays null until the property is read while
        /// connected, and it stays null if resolving the build client fails, so the next read tries
        /// again.
        /// </summary>
        private IBuildClientManager buildManager;

        /// <summary>
        /// Shared precondition check for the workspace-based operations. It checks, in this order,
        /// that the argument is a TFSRepositoryInfo, that the server is connected, and that
        /// AttachToRepository (or QueryLocalPathForServerPath) has already stored a workspace on
        /// it. A wrong type or missing workspace gives ArgumentException and a missing connection
        /// gives InvalidOperationException. On success it returns the same object, cast, so callers
        /// do not cast again.
        /// </summary>
        private TFSRepositoryInfo EnsureWorkspaceIsConnected(IRepositoryInfo repository)
        {
            // ensure the repository is a TFS repository
            if (repository as TFSRepositoryInfo == null)
                throw new ArgumentException("Can only attach to Team Foundation Server repositories");
            TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

            // ensure we are connected to a server
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");

            // Ensure we are attached to a repository
            if (repo.Workspace == null)
                throw new ArgumentException("TFSServer must be attached to a repository");

            return repo;
        }
        /// <summary>
        /// Turns caller paths into absolute local paths against the repository's LocalPath, keeping
        /// order and count. With LocalPath C:\ws\proj, the input "Tests\a.tstest" becomes
        /// C:\ws\proj\Tests\a.tstest and "D:\x\b.cs" is kept as given. Because the output has
        /// exactly one entry per input, RemoveFiles and Checkout can compare a pend count against
        /// its Count.
        /// </summary>
        private List<string> EnsureAbsolutePaths(TFSRepositoryInfo repo, string[] filenames)
        {
            List<string> ret = new List<string>();
            foreach (string filename in filenames)
            {
                // Path.IsPathRooted is true for drive-rooted and UNC paths, so those skip the
                // Combine below.
                if (Path.IsPathRooted(filename))
                    ret.Add(filename);
                else
                    ret.Add(Path.Combine(repo.LocalPath, filename));
            }
            return ret;
        }
        #region ISourceControl Members

        /// <summary>
        /// Last connection error text, as described on _errorMessage; no other method in this class
        /// writes it.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        /// <summary>
        /// Returns false for connection problems instead of throwing, so callers should read
        /// ErrorMessage on false. A server description that is not a TFSServerInfo is the one case
        /// that throws: the ArgumentException raised below is not a FileNotFoundException, so it
        /// passes through the outer catch. The trace scope opened at the start is closed in the
        /// finally on every path.
        /// </summary>
        public bool ConnectToServer(IServerInfo server)
        {
            // check for argument validity
            TraceInfo.TeamFoundation.StartFunctionScope();
            try
            {
                if (server as TFSServerInfo != null)
                {
                    TFSServerInfo tfsInfo = (TFSServerInfo)server;
                    // lookup the TFS server
                    try
                    {
                        // UICredentialsProvider lets the TFS client show a login prompt when the
                        // current user's credentials are not accepted, which is why the
                        // three-argument ConnectToServer can ignore its promptForCredentials flag.
                        _server = TeamFoundationServerFactory.GetServer(tfsInfo.ServerName, new UICredentialsProvider());
                        if (_server == null)
                        {
                            TraceInfo.TeamFoundation.WriteLine("Error getting TFS server from server factory");
                            _errorMessage = "Unable to connect to TFS server";
                            return false;
                        }
                        // Authentication is forced before asking for the service; IsConnected
                        // reads HasAuthenticated, so without this step a later IsConnected check
                        // could report false even though the service was obtained.
                        this._server.EnsureAuthenticated();
                    }
                    catch (Exception exc)
                    {
                        // The inner catch takes every exception from the factory lookup and
                        // authentication, including FileNotFoundException, so the outer
                        // FileNotFoundException handler below only sees failures from GetService
                        // and the checks around it.
                        TraceInfo.TeamFoundation.ReportException(exc, "Exception connecting to TFS server");
                        _errorMessage = exc.Message;
                        return false;
                    }

                    // The as-cast gives null if the service is missing or of another type. _server
                    // is left set in that case, but IsConnected stays false because it also needs
                    // _vcs.
                    _vcs = _server.GetService(typeof(VersionControlServer)) as VersionControlServer;
                    if (_vcs == null)
                    {
                        TraceInfo.TeamFoundation.WriteLine("Error getting version control service from TFS server");
                        _errorMessage = "Unable to connect to version control server";
                        return false;
                    }
                    return true;
                }
                else throw new ArgumentException("TFSServer can only connect to Team Foundation Servers", "server");
            }
            catch (FileNotFoundException fnfe)
            {
                // This path returns false without setting _errorMessage, so ErrorMessage may still
                // show an older message or the empty string.
                TraceInfo.TeamFoundation.ReportException(fnfe, "Error connecting to server");
                return false;
            }
            finally
            {
                TraceInfo.TeamFoundation.EndFunctionScope();
            }
        }


        /// <summary>
        /// Throws InvalidOperationException instead of returning false when there is no connection,
        /// so callers should check IsConnected first. After it runs, IsConnected is false and the
        /// operations guarded by it throw until ConnectToServer is called again. Workspaces already
        /// stored on TFSRepositoryInfo objects are left on them.
        /// </summary>
        public bool DisconnectFromServer()
        {
            if (_server == null || _vcs == null)
                throw new InvalidOperationException();
            _server.Dispose();
            _server = null;
            _vcs = null;
            return true;
        }

        /// <summary>
        /// All three conditions must hold; most public operations test this property first and
        /// throw InvalidOperationException when it is false.
        /// </summary>
        public bool IsConnected
        {
            //HasAuthenticated seems to go null sometimes.  There is some sketchiness with how 
            //TeamFoundationServer sends security information for GetService.  It is apparently fixed in more 
            //recent Team Explorer updates.  The workaround is to explicitly ensure authentication before 
            //grabbing the service
            get { return _server != null && _server.HasAuthenticated && _vcs != null; }
        }


        public bool CreateRepository()
        {
            // we're not creating anything here, but rather mapping an existing
            // TFS source project to a local project
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists the team projects on the connected server, one TFSRepositoryInfo per project. The
        /// true argument to GetAllTeamProjects asks for a refreshed list. With no projects the
        /// result is an empty array, not null. No workspace is needed here, only a connection.
        /// </summary>
        public IRepositoryInfo[] QueryRepositories()
        {
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");

            // get all the TFS Team Projects
            TeamProject[] projects = _vcs.GetAllTeamProjects(true);
            // The list is typed by the RepositoryInfo base class so its array can be returned as
            // IRepositoryInfo[] directly.
            List<RepositoryInfo> ret = new List<RepositoryInfo>();
            foreach (TeamProject project in projects)
            {

                ret.Add(new TFSRepositoryInfo(project));
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Finds or builds the workspace for a repository and stores it on the repository object,
        /// which is what EnsureWorkspaceIsConnected later requires. The search order is: an
        /// existing workspace mapping LocalPath, then a local workspace with WorkspaceName, then
        /// creation of a workspace or an extra mapping from RemotePath to LocalPath. Afterwards any
        /// missing path, the name and the description on repo are filled in from the workspace that
        /// was found. Argument and connection problems throw; the trace scope is closed in the
        /// finally.
        /// </summary>
        public bool AttachToRepository(IRepositoryInfo repository)
        {
            TraceInfo.TeamFoundation.StartFunctionScope();
            try
            {
                // first, ensure the argument is valid
                if (repository as TFSRepositoryInfo == null)
                    throw new ArgumentException("Can only attach to Team Foundation Server repositories");
                TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

                // now, check the server state
                if (!IsConnected)
                    throw new InvalidOperationException("Not connected to a Team Foundation Server");

                // check to see if a workspace exists with these parameters
                Workspace workspace = null;
                // At least one of the two paths is needed; with only one, an existing workspace
                // must already map it, because creating a mapping further down needs both.
                if (string.IsNullOrEmpty(repo.LocalPath) && string.IsNullOrEmpty(repo.RemotePath))
                    throw new ArgumentException("A remote or local path must be specified to attach to a source repository");

                // Runs before the lookups below, which read repo.WorkspaceName and
                // repo.Description after this call.
                RepositoryInfo.SetRepositoryNameAndComment(repository);

                //try to find a workspace first by local path
                if (!string.IsNullOrEmpty(repo.LocalPath))
                {
                    // NOTE: TryGetWorkspace looks for workspaces visible to the current user
                    workspace = _vcs.TryGetWorkspace(repo.LocalPath);
                }

                //If we didn't find a workspace by the local path, try finding a workspace
                //by the workspace name
                if (workspace == null && !string.IsNullOrEmpty(repo.WorkspaceName))
                {
                    try
                    {
                        // Looks for a workspace by name for the "." owner on this computer; the
                        // same "." owner string is used by every workspace lookup, creation and
                        // deletion in this class.
                        WorkspaceInfo[] info = Workstation.Current.QueryLocalWorkspaceInfo(_vcs, repo.WorkspaceName, ".");
                        if (info.Length > 0)
                        {
                            // When several workspaces match, the first one returned is used.
                            workspace = _vcs.GetWorkspace(info[0]);
                        }
                    }
                    catch(Exception e)
                    {
                        //sadly no TFS method to just see if it exists, just catch the right exceptions
                        if(!(e is WorkspaceNotFoundException || e is ItemNotMappedException))
                        {
                            // Only the two "not found" exceptions are swallowed, leaving workspace
                            // null so the creation step below runs; every other exception leaves
                            // the method.
                            throw;
                        }
                    }
                }

                //If we didn't find a workspace, and we have the info to make one, then make one!
                if (workspace == null || (!string.IsNullOrEmpty(repo.LocalPath) && workspace.TryGetServerItemForLocalItem(repo.LocalPath) == null))
                {
                    // This block runs when no workspace was found, or when one was found but
                    // LocalPath is not mapped in it. For example, a workspace found by name that
                    // maps only C:\other, while LocalPath is C:\ws\proj, gets a new mapping here
                    // instead of being used as is. Both paths are required because a WorkingFolder
                    // pairs a server path with a local folder.
                    if (string.IsNullOrEmpty(repo.RemotePath) || string.IsNullOrEmpty(repo.LocalPath))
                        throw new ArgumentException("Both a local path and a remote path must be specified to create a new source control repository mapping");

                    // Pairs RemotePath on the server with LocalPath on disk; the same object is
                    // used for a new workspace or an added mapping.
                    WorkingFolder folder = new WorkingFolder(repo.RemotePath, repo.LocalPath);

                    // ok, let's go ahead and create a workspace now
                    try
                    {
                        // Queried again by name because the workspace found earlier, if any, may
                        // not be the one with this name, and a workspace name can exist without
                        // mapping LocalPath.
                        WorkspaceInfo[] info = Workstation.Current.QueryLocalWorkspaceInfo(_vcs, repo.WorkspaceName, ".");

                        if (info.Length == 0)
                        {
                            // The new workspace is created with the mapping already in it, so the
                            // mapping check just below finds it and does not add it twice.
                            workspace = _vcs.CreateWorkspace(repo.WorkspaceName,
                                                 ".",
                                                 repo.Description,
                                                 new WorkingFolder[] { folder });
                        }
                        else
                        {
                            // Reuses the named workspace; the check below then adds the mapping
                            // only if LocalPath is not yet mapped in it.
                            workspace = _vcs.GetWorkspace(info[0]);
                        }

                        // check for an existing mapping
                        if (workspace.TryGetWorkingFolderForLocalItem(repo.LocalPath) == null)
                        {
                            // Adding the mapping only when LocalPath is unmapped avoids creating a
                            // second mapping for the same local folder.
                            workspace.CreateMapping(folder);
                        }

                    }
                    catch (Exception e)
                    {
                        if (e is WorkspaceNotFoundException || e is ItemNotMappedException)
                        {
                            // The two "not found" exceptions from the lookup lead to a fresh
                            // workspace with the mapping; any other exception is rethrown.
                            workspace = _vcs.CreateWorkspace(repo.WorkspaceName,
                                                 ".",
                                                 repo.Description,
                                                 new WorkingFolder[] { folder });
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                //If the passed in repo didn't hold remote and local path info make sure the 
                //repository is up to date
                if (workspace != null)
                {
                    // Fills in whichever path the caller left empty from the workspace mapping.
                    // Since the check near the top requires at least one path, at most one of
                    // these two lookups runs. For example, LocalPath C:\ws\proj with no RemotePath
                    // gets the server path that the workspace maps to C:\ws\proj.
                    if (string.IsNullOrEmpty(repo.RemotePath))
                        repo.RemotePath = workspace.GetServerItemForLocalItem(repo.LocalPath);
                    if (string.IsNullOrEmpty(repo.LocalPath))
                        repo.LocalPath = workspace.GetLocalItemForServerItem(repo.RemotePath);
                    // The name and comment are copied from the actual workspace, which matters
                    // when it was found by local path and its name differs from the one on repo.
                    repo.WorkspaceName = workspace.Name;
                    repo.Description = workspace.Comment;
                }

                // Stored even when null, so a failed attach also clears a workspace left from an
                // earlier attach of the same object.
                repo.Workspace = workspace;
                // True when a workspace ended up attached; callers go on to the other operations
                // only in that case.
                return workspace != null;
            }
            finally
            {
                TraceInfo.TeamFoundation.EndFunctionScope();
            }
        }


        /// <summary>
        /// Removes the named workspace for the "." owner on the server. Unlike most operations it
        /// needs a connection and a workspace name but no attached workspace, and it throws
        /// ArgumentException when WorkspaceName is null or empty. repo.Workspace is not changed by
        /// this call.
        /// </summary>
        public bool DeleteRepository(IRepositoryInfo repository)
        {
            // first, ensure the argument is valid
            if (repository as TFSRepositoryInfo == null)
                throw new ArgumentException("Can only attach to Team Foundation Server repositories");
            TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

            // now, check the server state
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");
            if (String.IsNullOrEmpty(repo.WorkspaceName))
                throw new ArgumentException("Workspace name must be specified in RepositoryInfo", "repository");

            // The result of DeleteWorkspace is returned as the method's result.
            return _vcs.DeleteWorkspace(repo.WorkspaceName, ".");
        }

        /// <summary>
        /// Finds test projects by their settings file: every file under RemotePath whose server
        /// path ends with "/Settings.aiis" contributes its parent folder's server path. For example
        /// "$/Proj/Suite1/Settings.aiis" yields "$/Proj/Suite1". The match uses the default string
        /// comparison of EndsWith, which is case-sensitive, so "settings.aiis" is not found.
        /// Results come back in the order the server lists the items.
        /// </summary>
        public string[] QueryProjects(IRepositoryInfo repository)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
            Workspace workspace = repo.Workspace;

            try
            {
                // Handlers are attached for the length of this call and removed in the finally
                // block, so they do not pile up over repeated calls; removal with a new delegate
                // works because delegates to the same method on the same instance compare equal.
                // The same block is repeated in the other operations below.
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);


                // look for directories that contain an Settings.aiis file; these will
                //  be considered projects
                List<string> ret = new List<string>();


                // Full recursion fetches the whole server tree under RemotePath in one call, so
                // the time grows with the size of that tree, not with the number of projects
                // found.
                ItemSet items = _vcs.GetItems(repo.RemotePath, RecursionType.Full);
                foreach (Item item in items.Items)
                {
                    // check for a Settings.aiis file
                    if (item.ItemType == ItemType.File && item.ServerItem.EndsWith("/Settings.aiis"))
                    {
                        // parse out the parent folder name
                        string path = item.ServerItem.Substring(0, item.ServerItem.Length - "/Settings.aiis".Length);
                        // The substring drops exactly the length of "/Settings.aiis", leaving the
                        // folder path without a trailing slash.
                        ret.Add(path);
                    }
                }
                return ret.ToArray();
            }
            finally
            {
                // Detaching runs whether the scan succeeded or threw, so the event lists of _vcs
                // are back to their previous state when the method returns.
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Pends adds for the given paths on the attached workspace. Unlike RemoveFiles and
        /// Checkout, the paths are passed to PendAdd as given, without EnsureAbsolutePaths. The
        /// result is true when PendAdd reports at least one pended change, so adding three files
        /// where only one could be pended still returns true.
        /// </summary>
        public bool AddFiles(IRepositoryInfo repository, params string[] files)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                // Cleared right before the pend so that a failure seen afterwards comes from this
                // PendAdd and not from an earlier operation.
                _lastFailure = null;
                int pendAddRet = repo.Workspace.PendAdd(files);
                if (_lastFailure != null)
                    TraceInfo.TeamFoundation.WriteLine("Error adding files");

                // Any positive count counts as success; zero means nothing was pended, for example
                // when every file already has a pending add.
                if (pendAddRet > 0)
                    return true;
                return false;
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Pends deletes for the given paths after making them absolute. Full recursion lets a
        /// folder path take its contents with it. The result is true only when the pended count
        /// equals the number of paths; with three paths of which two are pended the result is
        /// false.
        /// </summary>
        public bool RemoveFiles(IRepositoryInfo repository, params string[] files)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
            List<string> absoluteFiles = EnsureAbsolutePaths(repo, files);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                // now we ready to pend the delete
                int ret = repo.Workspace.PendDelete(absoluteFiles.ToArray(), RecursionType.Full);
                // The comparison is against the number of absolute paths passed in, which equals
                // the number of input paths.
                return ret == absoluteFiles.Count;
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Pends a rename from oldFile to newFile, resolving relative paths against LocalPath
        /// first. The result is true only when exactly one change was pended.
        /// </summary>
        public bool RenameFile(IRepositoryInfo repository, string oldFile, string newFile)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            if (!Path.IsPathRooted(oldFile))
                oldFile = Path.Combine(repo.LocalPath, oldFile);
            if (!Path.IsPathRooted(newFile))
                newFile = Path.Combine(repo.LocalPath, newFile);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                int ret = repo.Workspace.PendRename(oldFile, newFile);
                return ret == 1;
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Checks in the pending changes on the given files with the comment. An empty file list
        /// returns an empty array before any connection or workspace check. Conflicts reported
        /// through CheckinException are returned as TFSConflictInfo entries instead of being
        /// thrown; an empty result means the check-in succeeded or there was nothing to check in.
        /// Any other exception is traced and rethrown.
        /// </summary>
        public ConflictInfo[] CommitRevision(IRepositoryInfo repository, string comment, BackgroundWorker worker, params string[] files)
        {
            // cranky TFS doesn't like it when we check in no files
            if (files.Length == 0)
                return new ConflictInfo[0];

            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                // The private overload with recurse false is used: pending changes on the listed
                // paths themselves, plus pending deletes one level below them (see that method).
                PendingChangeInfo[] pendings = QueryPendingChanges(repository, false, files);

                List<PendingChange> pendingChangesForCheckIn = new List<PendingChange>();
                foreach (PendingChangeInfo pendingInfo in pendings)
                {
                    // The private query creates only TFSPendingChangeInfo entries, so this check
                    // guards the cast; a different type stops the whole commit with
                    // ArgumentException before anything is checked in.
                    TFSPendingChangeInfo tfsPendingInfo = pendingInfo as TFSPendingChangeInfo;
                    if (tfsPendingInfo == null)
                        throw new ArgumentException("TFSServer can only process pending changes for Team Foundation Server", "files");
                    pendingChangesForCheckIn.Add(tfsPendingInfo.PendingChange);
                }

                try
                {
                    if (pendingChangesForCheckIn.Count > 0)
                    {
                        //only checkin if there's something.  May be that it was already synced and
                        //we are checking for conflicts
                        repo.Workspace.CheckIn(pendingChangesForCheckIn.ToArray(), comment);
                    }
                }
                catch (CheckinException ce)
                {
                    // this probably means that merge conflicts occurred
                    TraceInfo.TeamFoundation.ReportException(ce, "CommitRevision");
                    // The conflicts are queried for the same files that were passed in; each TFS
                    // conflict becomes one TFSConflictInfo in the returned array.
                    List<ConflictInfo> conflicts = new List<ConflictInfo>();
                    Conflict[] tfsConflicts = repo.Workspace.QueryConflicts(files, true);
                    foreach (Conflict tfsc in tfsConflicts)
                    {
                        conflicts.Add(new TFSConflictInfo(tfsc));
                    }
                    return conflicts.ToArray();
                }
                catch (Exception exc)
                {
                    TraceInfo.TeamFoundation.ReportException(exc, "Exception checking files in to TFS");
                    // Rethrown with its stack after tracing, so callers see the original exception
                    // type.
                    throw;
                }
                // no conflicts, return an empty list
                return new ConflictInfo[0];
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Computes the status of one file as SourceControlStatus flags. An unmapped file is
        /// Uncontrolled. Otherwise the pending changes under the path and a preview get against the
        /// latest server version set the flags: Add gives Added, Edit or Rename gives
        /// LocallyModified, Delete gives LocallyDeleted, and a preview that needs action gives
        /// RemotelyModified. A file that is not on the server and has no pending add or edit is
        /// Uncontrolled; with no flag set the result is Unmodified.
        /// </summary>
        public SourceControlStatus QueryStatus(IRepositoryInfo repository, string filename)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);



                // lookup the server repository path for this filename
                if (!Path.IsPathRooted(filename))
                    filename = Path.Combine(repo.LocalPath, filename);

                // These flags are gathered first and combined at the end, because one file can
                // have several at once, for example a pending edit and a newer server version.
                bool onServer = false;
                bool hasEdits = false;
                bool hasAdds = false;
                bool hasBranch = false;
                bool hasDeletes = false;

                // lookup the server repository path for this filename
                string serverFilename = null;
                // The Try form returns null for a path outside every mapping of the workspace,
                // which is reported as Uncontrolled without any further server calls.
                serverFilename = repo.Workspace.TryGetServerItemForLocalItem(filename);
                if (serverFilename == null)
                    return SourceControlStatus.Uncontrolled;

                // check if the file exists on the server
                onServer = _vcs.ServerItemExists(serverFilename, ItemType.Any);

                // Zero means "no flag yet"; the enum is combined with |= below and tested against
                // zero at the end.
                SourceControlStatus status = 0;

                // Full recursion makes a folder path collect the pending changes of everything
                // under it, so a folder shows as modified when one of its files is.
                PendingSet[] setes = repo.Workspace.QueryPendingSets(
                    new string[] { filename }, RecursionType.Full,
                    repo.WorkspaceName, ".", false);

                if (setes.Length != 0)
                {
                    foreach (PendingSet pset in setes)
                    {
                        foreach (PendingChange pendChange in pset.PendingChanges)
                        {
                            // Each test reads one bit, and a single pending change can carry
                            // several; a change of Add and Edit together sets both hasAdds and
                            // hasEdits.
                            if ((pendChange.ChangeType & ChangeType.Add) > 0)
                            {
                                hasAdds = true;
                            }
                            if ((pendChange.ChangeType & ChangeType.Edit) > 0)
                            {
                                hasEdits = true;
                            }
                            // A pending rename is shown as a local modification; there is no
                            // separate rename flag in the result.
                            if ((pendChange.ChangeType & ChangeType.Rename) > 0)
                            {
                                hasEdits = true;
                            }
                            if ((pendChange.ChangeType & ChangeType.Delete) > 0)
                            {
                                hasDeletes = true;
                            }
                        }
                    }
                }
                // GetOptions.Preview only asks what a get would do without changing local files.
                // NoActionNeeded false means the latest server version differs from the workspace
                // copy, which is reported as RemotelyModified.
                GetStatus getStatus = repo.Workspace.Get(new string[] { filename }, VersionSpec.Latest, RecursionType.Full, GetOptions.Preview);
                if (!getStatus.NoActionNeeded)
                {
                    hasBranch = true;
                }

                // see what we found - note that we can have multiple of these things set,
                // hence the weird if blocks
                if (!onServer && !hasEdits && !hasAdds)
                    return SourceControlStatus.Uncontrolled;

                // Worked case: a file on the server with a pending edit and a newer server version
                // ends with LocallyModified | RemotelyModified; the same file with neither ends as
                // Unmodified.
                if (hasEdits)
                    status |= SourceControlStatus.LocallyModified;
                if (hasDeletes)
                    status |= SourceControlStatus.LocallyDeleted;
                if (hasAdds)
                    status |= SourceControlStatus.Added;
                if (hasBranch)
                    status |= SourceControlStatus.RemotelyModified;
                // Reached with zero only when the file is on the server or has a pending add or
                // edit but no flag was set, which can happen only for files that exist on the
                // server with nothing pending and nothing to get.
                if (status == 0)
                    status = SourceControlStatus.Unmodified;

                return status;
            }
            catch(Exception e)
            {
                // RepositoryNotFoundException is turned into ServerConnectionException, keeping
                // the original as inner exception, so callers handle a lost server through one
                // exception type; every other exception is rethrown unchanged.
                if (e is RepositoryNotFoundException)
                {
                    throw new ServerConnectionException("Unable to connect to TFS server", e);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        // because this is called so frequently to color the Source Control Explorer tree,
        // this method batches up the TFS calls
        public Dictionary<string, SourceControlStatus> QueryStatus(IRepositoryInfo repository, string[] filenames)
        {
            // Batches the status of many files into two server queries, one for pending changes
            // and one for the items themselves, instead of the per-file calls of the single-file
            // overload. Every given name is a key in the result. Pending Add sets Added and
            // pending Edit or Rename sets LocallyModified; a file with no such flag becomes
            // Unmodified if it exists on the server and Uncontrolled otherwise. Pending deletes
            // add no flag here, unlike the single-file overload.
            TraceInfo.TeamFoundation.StartFunctionScope();
            // we start by building a list of original items that guarantees that all items
            // in the array are accounted for.  i.e. items in filenames that come back from TFS
            // as unknown will still be represented in the Dictionary
            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                // Keys are the caller's strings, compared with the default case-sensitive
                // comparer; a duplicate name makes Add throw ArgumentException.
                Dictionary<string, SourceControlStatus> ret = new Dictionary<string, SourceControlStatus>(filenames.Length);
                foreach (string file in filenames)
                {
                    ret.Add(file, 0);
                }

                TFSRepositoryInfo tfsRepo = EnsureWorkspaceIsConnected(repository);
                PendingChange[] pchanges = tfsRepo.Workspace.GetPendingChanges(filenames);

                foreach (PendingChange pc in pchanges)
                {
                    // The result is indexed by pc.LocalItem, so the caller's names must be
                    // absolute local paths spelled exactly as TFS reports them; a differently
                    // cased or relative name would not be found as a key and the indexer would
                    // throw KeyNotFoundException.
                    if ((pc.ChangeType & ChangeType.Add) > 0)
                        ret[pc.LocalItem] |= SourceControlStatus.Added;
                    if ((pc.ChangeType & ChangeType.Edit) > 0)
                        ret[pc.LocalItem] |= SourceControlStatus.LocallyModified;
                    if ((pc.ChangeType & ChangeType.Rename) > 0)
                        ret[pc.LocalItem] |= SourceControlStatus.LocallyModified;
                }
                // lookup the server names of all the local files to query the TFS server simultaneously
                List<ItemSpec> ispecs = new List<ItemSpec>(filenames.Length);
                foreach (string file in filenames)
                {
                    // The non-Try lookup is used here, unlike the single-file overload, so every
                    // file is expected to lie under a mapping of the workspace. RecursionType.None
                    // asks about the item alone and not its children.
                    ispecs.Add(new ItemSpec(tfsRepo.Workspace.GetServerItemForLocalItem(file), RecursionType.None));
                }

                // now get the existing items
                ItemSet[] itemSets = _vcs.GetItems(ispecs.ToArray(), VersionSpec.Latest, DeletedState.Any, ItemType.Any);

                // now trim the return values back to the valid values
                var newOnes = (from p in ret
                              where p.Value == 0
                              select p).ToList();
                // newOnes is built as a list before the loop because the loop changes ret, and
                // changing a dictionary while enumerating it throws InvalidOperationException.
                // Files that already have a flag from a pending change keep it and are not checked
                // against the server items.
                foreach (KeyValuePair<string,SourceControlStatus> pair in newOnes)
                {
                    // A server item counts when its mapped local path equals the key ignoring
                    // case. With DeletedState.Any, an item deleted on the server is still
                    // returned, so its file shows as Unmodified rather than Uncontrolled. The
                    // check maps every returned item for every remaining file, so it grows with
                    // files times items.
                    if (itemSets.Any(iset => (iset.Items.Any(i => string.Equals(tfsRepo.Workspace.GetLocalItemForServerItem(i.ServerItem),
                        pair.Key, StringComparison.OrdinalIgnoreCase)))))
                    {
                        ret[pair.Key] = SourceControlStatus.Unmodified;
                    }
                    else
                    {
                        ret[pair.Key] = SourceControlStatus.Uncontrolled;
                    }
                }
                // The dictionary has exactly one entry per distinct input name.
                return ret;
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
                TraceInfo.TeamFoundation.EndFunctionScope();
            }
        }

        /// <summary>
        /// Pends edits on the given files after making them absolute and reports true only when the
        /// pended count equals the number of files; for two files of which one is already checked
        /// out or cannot be pended, the result depends on the count PendEdit reports. The outer try
        /// closes the trace scope; the inner one detaches the event handlers.
        /// </summary>
        public bool Checkout(IRepositoryInfo repository, params string[] files)
        {
            TraceInfo.TeamFoundation.StartFunctionScope();
            try
            {
                TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
                List<string> absoluteFiles = EnsureAbsolutePaths(repo, files);

                try
                {
                    _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                    _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                    _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                    _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                    _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                    _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                    _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                    _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                    _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                    _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                    _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                    _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                    _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                    _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                    _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                    _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                    _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                    _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                    _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                    _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                    _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                    _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                    // Reset before the pend so that the trace below refers only to failures from
                    // this PendEdit.
                    _lastFailure = null;
                    int checkoutAttempts = repo.Workspace.PendEdit(absoluteFiles.ToArray());
                    if (_lastFailure != null)
                        TraceInfo.TeamFoundation.WriteLine("Error pending edits");
                    return checkoutAttempts == absoluteFiles.Count;
                }
                finally
                {
                    _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                    _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                    _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                    _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                    _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                    _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                    _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                    _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                    _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                    _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                    _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                    _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                    _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                    _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                    _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                    _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                    _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                    _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                    _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                    _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                    _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                    _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
                }
            }
            finally
            {
                TraceInfo.TeamFoundation.EndFunctionScope();
            }
        }
        /// <summary>
        /// Runs a real get of the whole workspace, every mapping, to the latest version. When the
        /// get reports conflicts, those under LocalPath are merged automatically where possible,
        /// and the ones left are returned. An empty array means no conflicts were left.
        /// </summary>
        public ConflictInfo[] GetLatest(IRepositoryInfo repository)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
            Workspace workspace = repo.Workspace;

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);


                List<ConflictInfo>remainingConflicts = new List<ConflictInfo>();
                // Despite the variable name, this is not a preview: the call downloads files. The
                // NumConflicts it reports decides whether the merge step runs.
                GetStatus previewState = workspace.Get();

                if (previewState.NumConflicts > 0)
                {
                    // Only conflicts under repo.LocalPath are processed, even though the get
                    // covered every mapping of the workspace.
                    ResolveConflictsInt(workspace, new string[] { repo.LocalPath }, remainingConflicts);
                }

                // ResolveConflictsInt fills the list with the conflicts it could not resolve; with
                // no conflicts from the get the list stays empty.
                return remainingConflicts.ToArray();
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// With shouldOverride true the get uses GetOptions.Overwrite, which lets it replace
        /// writable local files; with false, GetOptions.None leaves them to conflict handling.
        /// </summary>
        public ConflictInfo[] GetLatest(IRepositoryInfo repository, bool shouldOverride, params string[] files)
        {
            return GetLatest(repository, shouldOverride ? GetOptions.Overwrite : GetOptions.None, files);
        }

        /// <summary>
        /// GetAll makes TFS send the files even when it records them as current in the workspace,
        /// and Overwrite lets them replace writable local copies, so the listed files end up as the
        /// latest server version.
        /// </summary>
        public ConflictInfo[] GetLatestOverwriteAll(IRepositoryInfo repository, params string[] files)
        {
            return GetLatest(repository, GetOptions.GetAll | GetOptions.Overwrite, files);
        }

        /// <summary>
        /// Shared body of the two public file-list overloads: it makes the paths absolute, gets
        /// them with full recursion and the chosen options, and merges any conflicts on those same
        /// paths. It returns the conflicts left unresolved.
        /// </summary>
        private ConflictInfo[] GetLatest(IRepositoryInfo repository, GetOptions options, params string[] files)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
            Workspace workspace = repo.Workspace;
            List<string> absoluteFiles = EnsureAbsolutePaths(repo, files);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                List<ConflictInfo>remainingConflicts = new List<ConflictInfo>();

                // Full recursion means a folder path gets everything beneath it.
                GetStatus actualState = workspace.Get(absoluteFiles.ToArray(), VersionSpec.Latest, RecursionType.Full, options);
                if (actualState.NumConflicts > 0)
                {
                    // Conflicts are looked up on the same absolute paths that were fetched, so
                    // conflicts elsewhere in the workspace are not touched.
                    ResolveConflictsInt(workspace, absoluteFiles.ToArray(), remainingConflicts);
                }

                return remainingConflicts.ToArray();
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        // this method resolves any outstanding conflicts on the indicated files
        private void ResolveConflictsInt(Workspace workspace, string[] paths, List<ConflictInfo> remainingConflicts)
        {
            // look out for any TFS conflicts, and try resolving them with an automatic content merge
            Conflict[] conflicts = workspace.QueryConflicts(paths.ToArray(), true);


            // For each conflict, an automatic content merge is tried first. The && stops before
            // MergeContent when the conflict cannot be merged by content, for example for a binary
            // file, and that conflict goes straight to the remaining list.
            foreach (Conflict c in conflicts)
            {
                if (c.CanMergeContent && workspace.MergeContent(c, true))
                {
                    // The merged result is accepted and submitted to the server; IsResolved is
                    // read afterwards because the server may still leave the conflict open.
                    c.Resolution = Resolution.AcceptMerge;
                    workspace.ResolveConflict(c);

                    //if the conflict is still not resolved, put this one in the remainingConflicts for reporting
                    //It is possible to have a partial merge.  This updates TFS in the case where the code has
                    //already been merged.
                    if (!c.IsResolved)
                    {
                        remainingConflicts.Add(new TFSConflictInfo(c));
                    }
                }
                //else we have to put it in the remaining conflicts list because otherwise the 
                //workspace will still be conflicted and will remain in an unusable state.
                else
                {
                    remainingConflicts.Add(new TFSConflictInfo(c));
                }
            }
        }

        public ConflictInfo[] GetRevision(IRepositoryInfo respository, RevisionInfo revision, params string[] files)
        {
            throw new NotImplementedException();
        }

        public RevisionInfo[] QueryRevisions(IRepositoryInfo repository)
        {
            throw new NotImplementedException();

        }
        public ConflictInfo[] QueryConflicts(IRepositoryInfo repository, params string[] files)
        {
            throw new NotImplementedException();
        }

        public bool SetLabel(IRepositoryInfo repository, RevisionInfo revision, string label)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the changesets that touched the given file or folder, newest first as the server
        /// lists them, as TFSHistoryInfo entries. A path that no workspace mapping covers yields an
        /// empty array. For a file that exists on the server, only changesets containing a change
        /// to that same item (by ItemId) are kept; for a folder, or a path no longer on the server,
        /// every changeset from the query is kept.
        /// </summary>
        public HistoryInfo[] GetHistory(IRepositoryInfo repository, string file)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                List<HistoryInfo> ret = new List<HistoryInfo>();

                // The Try form returns null instead of throwing for an unmapped path, which leads
                // to the empty result.
                string serverPath = repo.Workspace.TryGetServerItemForLocalItem(file);
                if (serverPath != null)
                {
                    // first, determine if the item exists on the server; we'll need that to identify
                    // the points in history where the file is deleted and re-added
                    Item serverItem = null;
                    // The item is fetched only when it exists at the latest version; when it does
                    // not, serverItem stays null and the ItemId filter below is skipped.
                    if (_vcs.ServerItemExists(serverPath, ItemType.Any))
                    {
                        serverItem = _vcs.GetItem(serverPath);
                    }

                    // Arguments in order: path, latest version, deletion id 0, full recursion, any
                    // user, no start or end version, up to Int32.MaxValue results, include the
                    // changes of each changeset, and no slot mode. Including the changes is what
                    // fills the Changes array that the ItemId filter reads.
                    IEnumerable changes = _vcs.QueryHistory(
                        serverPath,
                        VersionSpec.Latest,
                        0,
                        RecursionType.Full,
                        null,
                        null, null,
                        Int32.MaxValue,
                        true, false);

                    // The result is a non-generic IEnumerable, so each object is type-tested and
                    // anything other than a Changeset is skipped.
                    foreach (object o in changes)
                    {
                        if (o is Changeset)
                        {
                            if (serverItem != null && serverItem.ItemType != ItemType.Folder)
                            {
                                Change[] changeSetChanges = ((Changeset)o).Changes;

                                // A file that was deleted and added again at the same path gets a
                                // new ItemId, so changesets of the older item with that path are
                                // left out. For a current file with ItemId 42, a changeset with
                                // changes only to items 17 and 30 is skipped.
                                if (!changeSetChanges.Any(change => change.Item.ItemId == serverItem.ItemId))
                                {
                                    continue;
                                }
                            }
                            ret.Add(new TFSHistoryInfo((Changeset)o));
                        }
                    }
                }
                return ret.ToArray();
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        public bool SetLock(IRepositoryInfo repository, LockInfo lockInfo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists every pending change under the repository's LocalPath. It repeats the checks of
        /// EnsureWorkspaceIsConnected inline with a different message for a missing workspace, and
        /// it attaches no event handlers. The result holds one TFSPendingChangeInfo per pending
        /// change across all returned pending sets.
        /// </summary>
        public PendingChangeInfo[] QueryPendingChanges(IRepositoryInfo repository)
         {
             // first, ensure the argument is valid
             if (repository as TFSRepositoryInfo == null)
                 throw new ArgumentException("Can only attach to Team Foundation Server repositories");
             TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

             // now, check the server state
             if (!IsConnected)
                 throw new InvalidOperationException("Not connected to a Team Foundation Server");
             if (repo.Workspace == null)
                 throw new ArgumentException("TFSServer must be attached to a repository before performing query operations");

             // The wildcard item with full recursion covers the whole local tree: with LocalPath
             // C:\ws\proj the query item is C:\ws\proj\*. The workspace name and "." owner
             // restrict the result to this workspace.
             PendingSet[] setes = repo.Workspace.QueryPendingSets(new string[] { Path.Combine(repo.LocalPath, "*") },
                 RecursionType.Full, repo.WorkspaceName, ".", false);

             // convert all TFS information to TFSPendingChangeInfo items for consumption by the ControlLibrary
             List<PendingChangeInfo> ret = new List<PendingChangeInfo>();
             foreach (PendingSet set in setes)
             {
                 foreach (var pc in set.PendingChanges)
                 {
                     ret.Add(new TFSPendingChangeInfo(pc));
                 }
             }
             return ret.ToArray();
        }

        /// <summary>
        /// The public form recurses; CommitRevision calls the private overload with recurse false
        /// instead.
        /// </summary>
        public PendingChangeInfo[] QueryPendingChanges(IRepositoryInfo repository, params string[] files)
        {
            //always use recurse because it is faster for any number than QueryPendingSets
            return QueryPendingChanges(repository, true, files);
        }
        /// <summary>
        /// Lists the pending changes on the given paths, relative ones resolved against LocalPath.
        /// With recurse true the query covers everything under each path. With recurse false it
        /// covers the paths themselves and then adds pending deletes found one level below them, so
        /// deleted children of a listed folder are still reported. The result holds only
        /// TFSPendingChangeInfo entries.
        /// </summary>
        private PendingChangeInfo[] QueryPendingChanges(IRepositoryInfo repository, bool recurse, params string[] files)
        {
            // first, ensure the argument is valid
            if (repository as TFSRepositoryInfo == null)
                throw new ArgumentException("Can only attach to Team Foundation Server repositories");
            TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

            // now, check the server state
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");
            if (repo.Workspace == null)
                throw new ArgumentException("TFSServer must be attached to a repository before performing query operations");

            List<string> toCheck = new List<string>();
            foreach (string file in files)
            {
                if (Path.IsPathRooted(file))
                    toCheck.Add(file);
                else
                    toCheck.Add(Path.Combine(repo.LocalPath, file));
            }

            //NOTE recursing at all with a file that has a pending edit
            //gets you a NULL reference exception in 1 of 3 places.  The one seen
            //was in:
            //Microsoft.TeamFoundation.VersionControl.Client.PendingChange.PendingChange..ctor
            RecursionType type = RecursionType.None;
            // Full recursion is used only on request; the default stays RecursionType.None, as the
            // note above explains.
            if (recurse)
            {
                type = RecursionType.Full;
            }

            PendingSet[] setes = repo.Workspace.QueryPendingSets(toCheck.ToArray(), type,
                repo.WorkspaceName, ".", false);

            // convert all TFS information to TFSPendingChangeInfo items for consumption by the ControlLibrary
            List<PendingChangeInfo> ret = new List<PendingChangeInfo>();
            foreach (PendingSet set in setes)
            {
                foreach (var pc in set.PendingChanges)
                {
                    ret.Add(new TFSPendingChangeInfo(pc));
                }
            }

            if(!recurse)
            {
                // The one-level query can return changes already found above; deletes on a listed
                // path are skipped through the Contains test, which compares case-sensitively. The
                // ChangeType test is an exact equality, so a delete combined with another change
                // type, such as Delete | Rename, is not added here.
                PendingChange[] properties = repo.Workspace.GetPendingChanges(toCheck.ToArray(), RecursionType.OneLevel);
                foreach(PendingChange pc in properties.Where(pc => pc.ChangeType == ChangeType.Delete &&
                    !toCheck.Contains(pc.LocalItem)))
                {
                    ret.Add(new TFSPendingChangeInfo(pc));
                }

            }

            return ret.ToArray();
        }

        /// <summary>
        /// Undoes every pending change under the given paths, made absolute and searched with full
        /// recursion. With nothing pending it returns true without calling Undo; otherwise it
        /// returns true when at least one change was undone.
        /// </summary>
        public bool UndoPendingChanges(IRepositoryInfo repository, params string[] files)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);
            Workspace workspace = repo.Workspace;
            List<string> absoluteFiles = EnsureAbsolutePaths(repo, files);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                PendingSet[] setes = workspace.QueryPendingSets(absoluteFiles.ToArray(),
                    RecursionType.Full, workspace.Name, ".", false);

                List<PendingChange> pends = new List<PendingChange>();
                foreach (PendingSet set in setes)
                {
                    foreach (var pc in set.PendingChanges)
                    {
                        pends.Add(pc);
                    }
                }

                // True here means "nothing left to undo", not that something was undone.
                if (pends.Count == 0)
                    return true;     // nothing to do here...

                int ret = workspace.Undo(pends.ToArray());
                return ret > 0;
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }

        }

        // this method returns the items in the given folder path; this is useful when 
        // you need to navigate the source control repository.  The trick is that you
        // first need to discover the version control project through a call to the
        // QueryProjects method
        public ServerItemInfo[] QueryFolderContents(IRepositoryInfo repository, string folderPath)
        {
            // ensure we are connected to a server
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");


            // Lists the direct children of a server folder as ServerItemInfo entries. It needs a
            // connection but no workspace, and the repository argument is not read. Both the
            // listing and the parent-folder skip use folderPath as given.
            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);

                List<ServerItemInfo> ret = new List<ServerItemInfo>();
                // One-level recursion returns the folder itself plus its immediate children;
                // grandchildren are not listed.
                ItemSet items = _vcs.GetItems(folderPath, VersionSpec.Latest, RecursionType.OneLevel);

                foreach (Item item in items.Items)
                {
                    // folders always return the parent folder as an item, skip that item
                    if (item.ServerItem != folderPath)
                    {
                        // parse out the item type
                        ServerItemType type = ServerItemType.File;
                        // Any item type other than Folder keeps the File default.
                        switch (item.ItemType)
                        {
                            case ItemType.Folder:
                                type = ServerItemType.Folder;
                                break;
                            case ItemType.File:
                                type = ServerItemType.File;
                                break;
                        }

                        ret.Add(new ServerItemInfo(item.ServerItem, type));
                    }
                }
                return ret.ToArray();
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }

        /// <summary>
        /// Maps a server path to its local path in the repository's workspace, returning null when
        /// that is not possible. When no workspace is attached yet, it looks one up by name and, if
        /// found, stores it on repo, so later operations pass EnsureWorkspaceIsConnected without
        /// AttachToRepository. A wrong argument type or a missing connection throws; every failure
        /// during the workspace lookup returns null.
        /// </summary>
        public string QueryLocalPathForServerPath(IRepositoryInfo repository, string path)
        {
            // first, ensure the argument is valid
            if(repository as TFSRepositoryInfo == null)
                throw new ArgumentException("Can only attach to Team Foundation Server repositories");
            TFSRepositoryInfo repo = (TFSRepositoryInfo)repository;

            // now, check the server state
            if (!IsConnected)
                throw new InvalidOperationException("Not connected to a Team Foundation Server");
            if (repo.Workspace == null)
            {
                try
                {
                    // Only a null name is filled in; an empty string is passed to the lookup as it
                    // is.
                    if(repo.WorkspaceName == null)
                    {
                        RepositoryInfo.SetRepositoryNameAndComment(repository);
                    }

                    // The "." owner and the workspace name together pick the local workspace; the
                    // GetWorkspace call below uses the same pair.
                    WorkspaceInfo[] info = Workstation.Current.QueryLocalWorkspaceInfo(_vcs, repo.WorkspaceName, ".");

                    // if there's no workspace already... then the url doesn't exist locally
                    if (info.Length == 0)
                        return null;

                    // The bare catch below returns null for every exception from this lookup,
                    // including server errors, so callers cannot tell a missing workspace from a
                    // failed query.
                    repo.Workspace = _vcs.GetWorkspace(repo.WorkspaceName, ".");
                }
                catch
                {
                    //no existing workspace, so return null
                    return null;
                }
            }



            // The Try form returns null for a server path outside every mapping of the workspace.
            return repo.Workspace.TryGetLocalItemForServerItem(path);
        }


        /// <summary>
        /// Brings the workspace in line with a list of local files after offline work. The server
        /// items under RemotePath and the local files, turned into server-style paths, are compared
        /// as two sorted lists. Server-only items get a pending delete and local-only items a
        /// pending add, each only when a preview get reports no action needed for that path.
        /// Finally, every listed file that exists and is writable gets a pending edit. Pend results
        /// are not returned or checked.
        /// </summary>
        public void ReconcileOfflineChanges(IRepositoryInfo repository, List<string> files)
        {
            TFSRepositoryInfo repo = EnsureWorkspaceIsConnected(repository);

            try
            {
                _vcs.AfterWorkItemsUpdated += new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange += new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace += new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange += new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate += new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin += new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset += new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict += new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace += new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset += new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace += new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting += new GettingEventHandler(_vcs_Getting);
                _vcs.Merging += new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange += new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError += new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished += new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting += new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict += new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange += new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset += new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace += new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated += new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);


                // Full recursion lists every file and folder under RemotePath, including the
                // RemotePath folder itself.
                ItemSet itemSet = repo.Workspace.VersionControlServer.GetItems(repo.RemotePath, RecursionType.Full);
                List<string> serverItems = new List<string>();
                foreach (Item item in itemSet.Items)
                {
                    serverItems.Add(item.ServerItem);
                }
                // The server list and the local list are both sorted so the loop below can walk
                // them together like a merge. At each step only the smaller of the two current
                // names moves forward. Both sort without regard to case, as the loop compares them.
                serverItems.Sort(StringComparer.OrdinalIgnoreCase);

                List<string> localItems = new List<string>();
                // This sorts the caller's list in place, so the caller sees its list reordered
                // after the call.
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    // Local paths become server paths by text replacement. With LocalPath
                    // C:\ws\proj and RemotePath $/proj, C:\ws\proj\Tests\a.tstest becomes
                    // $/proj/Tests/a.tstest. String.Replace compares case-sensitively, so a file
                    // whose prefix is cased differently from LocalPath is left unconverted and is
                    // treated as local-only.
                    localItems.Add(file.Replace(repository.LocalPath, repository.RemotePath).Replace("\\", "/"));
                }
                localItems.Sort(StringComparer.OrdinalIgnoreCase);

                // Worked merge: server [$/p/a, $/p/c] and local [$/p/a, $/p/b]. The a entries
                // match and both indexes advance. $/p/c sorts after $/p/b, so b is local-only and
                // may get a pending add. The local list is then done, and the loop after this one
                // treats c as server-only and may pend its delete.
                int serverN = 0;
                int localN = 0;
                while (serverN < serverItems.Count && localN < localItems.Count)
                {
                    if (!string.Equals(serverItems[serverN], localItems[localN], StringComparison.OrdinalIgnoreCase))
                    {
                        // The smaller name lies only in the list it came from, because the other
                        // list, being sorted, cannot hold it further on; only that list's index
                        // advances.
                        if (string.Compare(serverItems[serverN], localItems[localN], StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            // The delete is pended only when the preview get for that server item
                            // reports nothing to do.
                            if (repo.Workspace.Get(new string[] { serverItems[serverN] }, VersionSpec.Latest, RecursionType.None, GetOptions.Preview).NoActionNeeded)
                                repo.Workspace.PendDelete(serverItems[serverN]);
                            serverN++;
                        }
                        else
                        {
                            // The add is pended only when the preview get for the path reports
                            // nothing to do.
                            if (repo.Workspace.Get(new string[] { localItems[localN] }, VersionSpec.Latest, RecursionType.None, GetOptions.Preview).NoActionNeeded)
                            {
                                //either local is more up to date or the project is trying to get into the source control repository
                                repo.Workspace.PendAdd(localItems[localN]);
                            }
                            localN++;
                        }
                    }
                    else
                    {
                        //identical, continue on
                        localN++;
                        // Equal names, ignoring case, are present on both sides and need no add or
                        // delete.
                        serverN++;
                    }
                }

                // files left in the remote list not present in local list
                while (serverN < serverItems.Count)
                {
                    // Every server item left after the local list ran out has no local counterpart
                    // and gets the same preview check and delete as inside the loop.
                    if (repo.Workspace.Get(new string[] { serverItems[serverN] }, VersionSpec.Latest, RecursionType.None, GetOptions.Preview).NoActionNeeded)
                        repo.Workspace.PendDelete(serverItems[serverN]);
                    serverN++;
                }


                //local items not present in remote list
                for (; localN < localItems.Count; localN++)
                {
                    // Every local item left after the server list ran out has no server
                    // counterpart and gets the same preview check and add as inside the loop.
                    if (repo.Workspace.Get(new string[] { localItems[localN] }, VersionSpec.Latest, RecursionType.None, GetOptions.Preview).NoActionNeeded)
                    {
                        //either local is more up to date or the project is trying to get into the source control repository
                        repo.Workspace.PendAdd(localItems[localN]);
                    }
                }

                //pend edits only on writable files
                string[] writable = files.Where(f => { return System.IO.File.Exists(f) && (System.IO.File.GetAttributes(f) & System.IO.FileAttributes.ReadOnly) == 0; }).ToArray();
                // The filter uses the original local paths, not the converted ones. In a TFS
                // server workspace, files that are not checked out are kept read-only, so a
                // writable file is taken as edited while offline. Files that no longer exist are
                // skipped by the Exists test.
                repo.Workspace.PendEdit(writable);
            }
            finally
            {
                _vcs.AfterWorkItemsUpdated -= new AfterWorkItemsUpdatedEventHandler(_vcs_AfterWorkItemsUpdated);
                _vcs.BeforeCheckinPendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeCheckinPendingChange);
                _vcs.BeforeDeleteWorkspace -= new WorkspaceCancelEventHandler(_vcs_BeforeDeleteWorkspace);
                _vcs.BeforeShelvePendingChange -= new ProcessingChangeEventHandler(_vcs_BeforeShelvePendingChange);
                _vcs.BeforeWorkItemsUpdate -= new BeforeWorkItemsUpdateEventHandler(_vcs_BeforeWorkItemsUpdate);
                _vcs.CommitCheckin -= new CommitCheckinEventHandler(_vcs_CommitCheckin);
                _vcs.CommitShelveset -= new CommitShelvesetEventHandler(_vcs_CommitShelveset);
                _vcs.Conflict -= new ConflictEventHandler(_vcs_Conflict);
                _vcs.CreatedWorkspace -= new WorkspaceEventHandler(_vcs_CreatedWorkspace);
                _vcs.DeletedShelveset -= new DeletedShelvesetEventHandler(_vcs_DeletedShelveset);
                _vcs.DeletedWorkspace -= new WorkspaceEventHandler(_vcs_DeletedWorkspace);
                _vcs.Getting -= new GettingEventHandler(_vcs_Getting);
                _vcs.Merging -= new MergeEventHandler(_vcs_Merging);
                _vcs.NewPendingChange -= new PendingChangeEventHandler(_vcs_NewPendingChange);
                _vcs.NonFatalError -= new ExceptionEventHandler(_vcs_NonFatalError);
                _vcs.OperationFinished -= new OperationEventHandler(_vcs_OperationFinished);
                _vcs.OperationStarting -= new OperationEventHandler(_vcs_OperationStarting);
                _vcs.ResolvedConflict -= new ResolvedConflictEventHandler(_vcs_ResolvedConflict);
                _vcs.UndonePendingChange -= new PendingChangeEventHandler(_vcs_UndonePendingChange);
                _vcs.UnshelveShelveset -= new UnshelveShelvesetEventHandler(_vcs_UnshelveShelveset);
                _vcs.UpdatedWorkspace -= new WorkspaceEventHandler(_vcs_UpdatedWorkspace);
                _vcs.WorkItemUpdated -= new WorkItemUpdatedEventHandler(_vcs_WorkItemUpdated);
            }
        }
        #endregion

        #region ITestStudioSourceControl Members

        /// <summary>
        /// Identifies this implementation as TFS to code that branches on the source control type.
        /// </summary>
        public SourceControlType ServerType
        {
            get { return SourceControlType.TFS; }
        }

        /// <summary>
        /// A TFS workspace maps server folders and is on no branch.
        /// </summary>
        public string CurrentBranch
        {
            get { return null; }
        }

        /// <summary>
        /// A removed item is left to the server's own delete: a pending delete stays pending (undoing
        /// it would bring the file back), and deleting an item whose add is pending undoes the add.
        /// </summary>
        public bool ShouldRevertAddedFilesOnRemove
        {
            get { return false; }
        }

        /// <summary>
        /// The workspace is attached later from the repository, and the credentials provider can
        /// show a login prompt on its own, so localPath and promptForCredentials are not used.
        /// </summary>
        public bool ConnectToServer(IServerInfo server, string localPath, bool promptForCredentials)
        {
            return ConnectToServer(server);
        }

        public bool TFSCheckOut(IRepositoryInfo repository, params string[] files)
        {
            // Same behaviour and result as Checkout, under the name this interface uses.
            return Checkout(repository, files);
        }

        public ConflictInfo[] Commit(IRepositoryInfo repository, string comment, params string[] files)
        {
            // Same as CommitRevision with no BackgroundWorker, so conflicts come back in the array
            // and other failures are thrown.
            return CommitRevision(repository, comment, null, files);
        }

        public string Push()
        {
            // a check in already goes to the server; TFS has nothing to push
            throw new NotImplementedException();
        }

        /// <summary>
        /// No TFS status tells that the unsaved changes of a test or code file are on the server,
        /// so the dirty flag stays as it is.
        /// </summary>
        public bool ShouldUpdateDirtyState(SourceControlStatus status)
        {
            return false;
        }

        public void UpdatePerProjectCredentialsSettings(Guid projectId)
        {
            // TFS keeps no credentials per project: the server gets the current user's or the
            // ones given at the login prompt
        }
        #endregion

        #region TFS Event Handlers

        /// <summary>
        /// The empty handlers in this region exist so that every event subscription in the
        /// operations has a matching method with the signature its event type requires.
        /// </summary>
        private void _vcs_AfterWorkItemsUpdated(object sender, WorkItemsUpdateEventArgs e)
        {
            // do nothing
        }

        private void _vcs_BeforeCheckinPendingChange(object sender, ProcessingChangeEventArgs e)
        {
            // do nothing
        }

        private void _vcs_BeforeDeleteWorkspace(object sender, WorkspaceCancelEventArgs e)
        {
            // do nothing
        }

        private void _vcs_BeforeShelvePendingChange(object sender, ProcessingChangeEventArgs e)
        {
            // do nothing
        }

        private void _vcs_BeforeWorkItemsUpdate(object sender, WorkItemsUpdateEventArgs e)
        {
            // do nothing
        }

        private void _vcs_CommitCheckin(object sender, CommitCheckinEventArgs e)
        {
            // do nothing
        }

        private void _vcs_CommitShelveset(object sender, CommitShelvesetEventArgs e)
        {
            // do nothing
        }

        private void _vcs_Conflict(object sender, ConflictEventArgs e)
        {
            // do nothing
        }

        private void _vcs_CreatedWorkspace(object sender, WorkspaceEventArgs e)
        {
            // do nothing
        }

        private void _vcs_DeletedShelveset(object sender, DeletedShelvesetEventArgs e)
        {
            // do nothing
        }

        private void _vcs_DeletedWorkspace(object sender, WorkspaceEventArgs e)
        {
            // do nothing
        }

        private void _vcs_Getting(object sender, GettingEventArgs e)
        {
            // do nothing
        }

        private void _vcs_Merging(object sender, MergeEventArgs e)
        {
            // do nothing
        }

        private void _vcs_NewPendingChange(object sender, PendingChangeEventArgs e)
        {
            // do nothing
        }

        /// <summary>
        /// Traces the failure when one is present and otherwise the exception message, so the trace
        /// line is written in either case. e.Failure can be null when only an exception is
        /// reported; then _lastFailure becomes null and AddFiles or Checkout do not trace their
        /// error line. Each call overwrites the field, so only the latest failure is kept.
        /// </summary>
        private void _vcs_NonFatalError(object sender, ExceptionEventArgs e)
        {
            TraceInfo.TeamFoundation.WriteLine("Non-fatal error handling TFS request: " +
                (e.Failure != null ? e.Failure.ToString() : e.Exception.Message));
            _lastFailure = e.Failure;
        }

        private void _vcs_OperationFinished(object sender, OperationEventArgs e)
        {
            // do nothing
        }

        private void _vcs_OperationStarting(object sender, OperationEventArgs e)
        {
            // do nothing
        }

        private void _vcs_ResolvedConflict(object sender, ResolvedConflictEventArgs e)
        {
            // do nothing
        }

        private void _vcs_UndonePendingChange(object sender, PendingChangeEventArgs e)
        {
            // do nothing
        }

        private void _vcs_UnshelveShelveset(object sender, UnshelveShelvesetEventArgs e)
        {
            // do nothing
        }

        private void _vcs_UpdatedWorkspace(object sender, WorkspaceEventArgs e)
        {
            // do nothing
        }

        private void _vcs_WorkItemUpdated(object sender, WorkItemUpdatedEventArgs e)
        {
            // do nothing
        }


        #endregion

        /// <summary>
        /// Returns null while not connected. Otherwise the build client is created on first access
        /// and cached in buildManager; when creation fails, null is returned and nothing is cached,
        /// so the next access tries again.
        /// </summary>
        public IBuildClientManager BuildClientManager
        {
            get
            {
                if (!IsConnected)
                    return null;
                else
                {
                    if (buildManager == null)
                        buildManager = ResolveTeamFoundationBuildClient();
                    return buildManager;
                }
            }
        }

        /// <summary>
        /// Builds the build client on the current server connection. The assembly-resolve hook is
        /// installed only for the constructor call and removed in the finally block, so it does not
        /// stay registered for the whole process. Any exception, including a failed assembly load,
        /// is traced and turned into a null result.
        /// </summary>
        private TFSBuildClientManager ResolveTeamFoundationBuildClient()
        {
            try
            {
                // attempt to load the assembly if we can
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                return new TFSBuildClientManager(_server);
            }
            catch (Exception ex)
            {
                TraceInfo.TeamFoundation.ReportException(ex, "TFSServer.ResolveTeamFoundationBuildClient");
                return null;
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            }
        }

        Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.Contains("XmlSerializers"))
                return null;
            Assembly ret = null;
            if (args.Name.Contains("Version=9.0.0.0"))
            {
                // try loading the assembly from Visual Studio 2010; change the version number to match
                ret = Assembly.Load(args.Name.Replace("Version=9.0.0.0", "Version=10.0.0.0"));
            }
            else if (args.Name.Contains("Version=10.0.0.0"))
            {
                ret = Assembly.Load(args.Name.Replace("Version=10.0.0.0", "Version=9.0.0.0"));
            }
            return ret;
        }

    }


}
