/*
 * Base for source control providers: wraps an ITestStudioSourceControl client and a repository
 * description (Info) behind methods that fetch, add, check out, commit, remove, rename and query
 * files. Subclasses establish the connection in Initialize by setting SourceControl and
 * IsConnected; most wrappers return early while either is missing. Failures are traced instead of
 * thrown. When IsExceptionCritical accepts an exception, the provider disconnects through
 * RequestGoingOffline, which updates IsConnected and LastError and raises Disconnected. GetLatest
 * reports its outcome only through GetLatestCompleted, which also serves the fire-and-forget async
 * variant.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.SourceControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.OutputPanel;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.SourceControl
{
    public abstract class SourceControlProviderBase
    {
        #region Fields

        private IRepositoryInfo _info;

        #endregion

        #region Events

        /// <summary>
        /// Carries GetLatest's result; it is not raised when GetLatest returns early because there
        /// is no client or no connection.
        /// </summary>
        public event Action<bool> GetLatestCompleted;
        /// <summary>
        /// Raised by RequestGoingOffline with the failure message, or with null when Disconnect was
        /// called.
        /// </summary>
        public event Action<string> Disconnected;
        #endregion //---------------------*--Events--*--------------------//

        #region Properties

        /// <summary>
        /// Set by subclasses when a connection succeeds; RequestGoingOffline sets it to the
        /// negation of DisconnectFromServer's result, so it stays true if that call returns false.
        /// </summary>
        public bool IsConnected { get; protected set; }
        internal ITestStudioSourceControl SourceControl { get; set; }
        public string LastError { get; internal set; }
        internal IRepositoryInfo Info 
        {
            get { return _info; }
            set { _info = value; }
        }
        /// <summary>
        /// Null while no client is attached.
        /// </summary>
        public string CurrentBranch { get { return SourceControl?.CurrentBranch; } }

        #endregion //---------------------*--Properties--*--------------------//

        #region Methods

        /// <summary>
        /// Subclasses must set Info, SourceControl and IsConnected here for the other wrappers to
        /// do anything; the result reports whether connecting succeeded.
        /// </summary>
        internal abstract bool Initialize(IRepositoryInfo scInfo, Guid projectId = new Guid(), string repositoryPath = null);

        #region GetLatest/GetLatestAsync Wrappers

        /// <summary>
        /// Runs GetLatest on the thread pool without awaiting it; the outcome is reported only
        /// through GetLatestCompleted.
        /// </summary>
        public virtual void GetLatestAsync(bool shouldOverride, string[] items)
        {
            Task.Run(() => GetLatest(shouldOverride, items));
        }

        public virtual void GetLatest(bool shouldOverride, string[] items)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return;

                ConflictInfo[] conflicts;
                // A null item list means the whole working folder, Info.LocalPath, is fetched.
                if (items == null)
                {
                    conflicts = SourceControl.GetLatest(Info, shouldOverride, new string[] { Info.LocalPath });
                }
                else
                {
                    conflicts = SourceControl.GetLatest(Info, shouldOverride, items);
                }

                if (conflicts != null && conflicts.Count() > 0)
                {
                    // Conflicts that were all canceled manually with no description count as
                    // success; any other conflict makes the result false. For example, two
                    // conflicts that are both CanceledManually with empty descriptions raise true,
                    // while adding one with a different reason raises false.
                    if (conflicts.All(c => c.Reason == ConflictReason.CanceledManually && string.IsNullOrEmpty(c.ReasonDescription)))
                    {
                        OnGetLatestCompleted(true);
                    }
                    else
                    {
                        OnGetLatestCompleted(false);
                    }
                    // Only the first conflict's description is written to the output panel, even
                    // when the result was reported as success.
                    var firstFailure = conflicts.FirstOrDefault().ReasonDescription;
                    OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(firstFailure,
                        OutputCategory.SourceControl), null);
                }
                else
                {
                    OnGetLatestCompleted(true);
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                OnGetLatestCompleted(false);
                // The exception is always traced and reported as a failed fetch; disconnecting
                // happens only if the subclass deems the exception critical, which the base never
                // does.
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
        }

        #endregion //---------------------*--GetLatest/GetLatestAsync Wrappers--*--------------------//

        #region Sync Wrappers

        public virtual void AddItems(string[] filePaths)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return;
                SourceControl.AddFiles(Info, filePaths);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
        }

        public virtual void TFSCheckOutFiles(string[] filePaths)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return;
                SourceControl.TFSCheckOut(Info, filePaths);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
        }

        public virtual void CheckOutFile(string filePath)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return;
                SourceControl.TFSCheckOut(Info, new string[] { filePath });
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
        }

        public virtual void UndoFilePendingChanges(string[] filePaths)
        {
            try
            {
                // An empty list returns before reaching the client.
                if (SourceControl == null || !IsConnected || filePaths.Length == 0) return;
                SourceControl.UndoPendingChanges(Info, filePaths);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
        }

        /// <summary>
        /// Collects the local paths of pending deletes and undoes them in one call, returning the
        /// collected paths whether or not the undo succeeded. An empty list comes back when there
        /// are no pending deletes or the pending-changes query failed.
        /// </summary>
        public virtual IEnumerable<string> UndoPendingDeletes()
        {
            List<string> deletedItems = new List<string>();
            var pendingChanges = QueryPendingChanges();
            if (pendingChanges == null) return deletedItems;
            foreach (var change in pendingChanges)
            {
                if (change.IsDelete)
                {
                    deletedItems.Add(change.LocalPath);
                }
            }
            UndoFilePendingChanges(deletedItems.ToArray());
            return deletedItems;
        }

        /// <summary>
        /// Files that are not yet under source control are added before committing so the commit
        /// includes them. Returns true only when the client reports no conflicts; no connection, an
        /// empty list or any exception yields false.
        /// </summary>
        public virtual bool CommitFiles(string comments, string[] filePaths)
        {
            try
            {
                if (SourceControl == null || !IsConnected || filePaths.Length == 0) return false;
                var states = QueryFilesStates(filePaths);
                // AddItems is virtual, so any preparation a subclass does before adding also
                // applies here.
                string[] addedFilePaths = filePaths.Where(f => states[f] == SourceControlStatus.NotControlled).ToArray();
                if (addedFilePaths.Length > 0)
                {
                    AddItems(addedFilePaths);
                }
                var conflicts = SourceControl.Commit(Info, comments, filePaths);
                if (conflicts.Count() > 0) return false;

                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Pushes already committed changes and shows the client's output; errors are traced but
        /// never trigger going offline.
        /// </summary>
        internal void PushCommittedChanges()
        {
            try
            {
                if (SourceControl == null || !IsConnected) return;
                var pushOuput = SourceControl.Push();
                OutputPanelCommands.SetInfoOutput.Execute(new System.Tuple<string, OutputCategory>(pushOuput, OutputCategory.SourceControl), null);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        /// <summary>
        /// Queries all element paths in one call, adding each project's settings file, then writes
        /// the statuses back onto the elements. Returns false only when the status query itself
        /// failed.
        /// </summary>
        public virtual bool QueryLightProjectElementsState(params LightProjectElement[] projectElements)
        {
            List<string> filePaths = new List<string>();
            foreach (var item in projectElements)
            {
                filePaths.Add(item.Path);
                if ((item as LightProject) != null)
                {
                    filePaths.Add((item as LightProject).SettingsPath);
                }
            }
            var filesSCStates = QueryFilesStates(filePaths.ToArray());
            if (filesSCStates == null) return false;

            foreach (var item in projectElements)
            {
                var state = filesSCStates[item.Path];

                item.SourceControlStatus = state;

                LightTest lTest = item as LightTest;
                if (lTest != null)
                {
                    // A dirty test or code file is marked clean when the client says the status
                    // warrants it, and a test's code-behind file receives the test's status.
                    if (lTest.IsDirty && SourceControl.ShouldUpdateDirtyState(state))
                    {
                        lTest.IsDirty = false;
                    }
                    if (lTest.HasCodeBehind && lTest.LightCodeFile != null)
                    {
                        lTest.LightCodeFile.SourceControlStatus = state;
                    }
                    continue;
                }

                LightCodeFile cFile = item as LightCodeFile;
                if (cFile != null)
                {
                    if (cFile.IsDirty && SourceControl.ShouldUpdateDirtyState(state))
                    {
                        cFile.IsDirty = false;
                    }
                    continue;
                }

                LightProject lProject = item as LightProject;
                if (lProject != null)
                {
                    // A project's status is taken from its settings file, replacing the status
                    // read for the project path.
                    state = filesSCStates[lProject.SettingsPath];
                    if (state != item.SourceControlStatus)
                    {
                        item.SourceControlStatus = state;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Has no connection check; any failure, including a missing client, is traced and returned
        /// as null.
        /// </summary>
        public List<PendingChangeInfo> QueryPendingChanges()
        {
            try
            {
                return SourceControl.QueryPendingChanges(Info).ToList();
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the client's path-to-status map, or null after a traced failure.
        /// </summary>
        internal Dictionary<string, SourceControlStatus> QueryFilesStates(params string[] filePaths)
        {
            Dictionary<string, SourceControlStatus> states = null;
            try
            {
                states = SourceControl.QueryStatus(Info, filePaths.ToArray());
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
            }
            return states;
        }

        /// <summary>
        /// Removes each path individually based on its current status and returns true only if
        /// every step succeeded. Locally deleted files are not removed again; when the client wants
        /// added files reverted, their pending changes are undone, and a failed undo makes the
        /// result false. Other files that are pending adds are reverted first when the client asks
        /// for it, then removed. For example, one locally deleted file whose undo succeeds plus one
        /// file whose removal fails gives false.
        /// </summary>
        public virtual bool RemoveFiles(params string[] filePaths)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return false;

                bool remove = true;
                var states = SourceControl.QueryStatus(Info, filePaths);
                foreach (var item in states)
                {
                    // Statuses are flags, so the bitwise test also matches entries that combine
                    // LocallyDeleted with other states.
                    if ((item.Value & SourceControlStatus.LocallyDeleted) == SourceControlStatus.LocallyDeleted)
                    {
                        if (SourceControl.ShouldRevertAddedFilesOnRemove && !SourceControl.UndoPendingChanges(Info, new string[] { item.Key }))
                        {
                            remove = false;
                        }
                    }
                    else
                    {
                        if (SourceControl.ShouldRevertAddedFilesOnRemove && (item.Value & SourceControlStatus.Added) == SourceControlStatus.Added)
                        {
                            SourceControl.UndoPendingChanges(Info, new string[] { item.Key });
                        }

                        if (!SourceControl.RemoveFiles(Info, new string[] { item.Key }))
                        {
                            remove = false;
                        }
                    }
                }
                return remove;
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the client's rename result; false when not connected or after a traced
        /// exception.
        /// </summary>
        public virtual bool MoveItem(string oldPath, string newPath)
        {
            try
            {
                if (SourceControl == null || !IsConnected) return false;
                return SourceControl.RenameFile(Info, oldPath, newPath);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
                if (IsExceptionCritical(ex))
                {
                    RequestGoingOffline(ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Passes a null message, so LastError keeps its previous value and Disconnected is raised
        /// with null.
        /// </summary>
        public virtual void Disconnect()
        {
            RequestGoingOffline(null);
        }

        #endregion //---------------------*--Sync Wrappers--*--------------------//

        #region Event Triggers

        protected virtual void OnGetLatestCompleted(bool successful)
        {
            if (GetLatestCompleted != null)
            {
                GetLatestCompleted(successful);
            }
        }

        #endregion //---------------------*--Event Triggers--*--------------------//

        #region Utils

        /// <summary>
        /// The base treats no exception as critical, so wrappers only trace errors unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual bool IsExceptionCritical(Exception ex)
        {
            return false;
        }

        /// <summary>
        /// Does nothing without a client. A blank message leaves LastError untouched, while
        /// Disconnected is still raised with whatever message was passed.
        /// </summary>
        protected virtual void RequestGoingOffline(string message)
        {
            if (SourceControl == null) return;
            IsConnected = !SourceControl.DisconnectFromServer();
            if (!string.IsNullOrWhiteSpace(message)) LastError = message;
            if (Disconnected != null)
            {
                Disconnected(message);
            }
        }

        #endregion //---------------------*--Utils--*--------------------//

        /// <summary>
        /// Calls the client directly without a null or connection check, so a client must already
        /// have been set by Initialize.
        /// </summary>
        internal void UpdatePerProjectCredentialsSettings(Guid projectId)
        {
            SourceControl.UpdatePerProjectCredentialsSettings(projectId);
        }

        #endregion //---------------------*--Methods--*--------------------//
    }
}
