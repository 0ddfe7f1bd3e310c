/*
 * Runs a file search on a BackgroundWorker, trying the Windows Search index first and falling back
 * to a breadth-first walk of the file system, and reports results in chunks through two events.
 * SearchAsync starts the worker with the current pattern and folder; if the worker is busy, it
 * cancels it and flags a restart that RunWorkerCompleted carries out. SearchAsyncWithTimer instead
 * lets a timer poll, re-searching on the dispatcher only when the parameters differ from the last
 * search. Results travel from the worker through ReportProgress to Worker_ProgressChanged, which
 * raises progress per chunk and raises completion when a report carries 100 percent.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Threading;

    using Timer = System.Timers.Timer;

    #endregion //End of References

    public abstract class FileSearchProviderBase : IFileSearchProvider, IDisposable
    {
        /// <summary>
        /// Number of timer ticks after which polling stops; with the default 200 ms interval that
        /// is about two seconds.
        /// </summary>
        private const int TimerTickMaxCount = 10;

        private SearchSettings searchSettings;

        private BackgroundWorker worker;

        private Timer timer;

        private Dispatcher currentDispatcher;

        /// <summary>
        /// Parameters of the most recently started search, compared by RefreshSearch. They are
        /// cleared when polling ends, so the next polling run searches again.
        /// </summary>
        private string[] lastSearchParams;

        /// <summary>
        /// The worker's own copy of its parameters, set on the worker thread so that later
        /// SetParams calls do not alter a running search.
        /// </summary>
        private string[] runningSearchParams;

        private string searchPattern;

        private string searchDirPath;

        /// <summary>
        /// Set when a new search had to cancel a busy worker; RunWorkerCompleted then restarts with
        /// the current parameters.
        /// </summary>
        private bool isRestartPending;

        private int ticksCount;

        /// <summary>
        /// Running total across chunks, reported in FileSearchCompleted and reset to zero
        /// afterwards.
        /// </summary>
        private int totalFilesCount;

        #region Properties

        public event EventHandler<FileSearchProgressChangedEventArgs> FileSearchProgressChanged;

        public event EventHandler<FileSearchCompletedEventArgs> FileSearchCompleted;

        public SearchSettings SearchSettings
        {
            get
            {
                return this.searchSettings;
            }

            set
            {
                this.searchSettings = value;
            }
        }

        /// <summary>
        /// Chosen once, on first read: the application's dispatcher if there is one, otherwise the
        /// dispatcher of the reading thread. Timer ticks and cancel notifications are posted to it.
        /// </summary>
        internal Dispatcher CurrentDispatcher
        {
            get
            {
                if (this.currentDispatcher == null)
                {
                    this.currentDispatcher = Application.Current != null && Application.Current.Dispatcher != null ?
                                                                                                                   Application.Current.Dispatcher :
                                                                                                                   Dispatcher.CurrentDispatcher;
                }

                return this.currentDispatcher;
            }
        }

        #endregion Properties

        protected FileSearchProviderBase()
            : this(new SearchSettings())
        {
        }

        protected FileSearchProviderBase(SearchSettings settings)
        {
            this.searchSettings = settings;
            // The timer takes the settings' interval here, so later changes to SearchTimerInterval
            // do not affect it.
            this.InitNewWorkerAndTimer();
        }

        #region Public

        public void SearchAsync(string pattern, string dirPath)
        {
            this.SetParams(pattern, dirPath);
            this.SearchAsync();
        }

        /// <summary>
        /// Only arms polling; the search itself starts on a later tick, once RefreshSearch sees new
        /// parameters. Resetting ticksCount gives polling up to ten more ticks.
        /// </summary>
        public void SearchAsyncWithTimer(string pattern, string dirPath)
        {
            this.SetParams(pattern, dirPath);
            this.timer.Start();
            this.ticksCount = 0;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After requesting cancellation this disposes the worker and timer and unhooks their
        /// handlers, and nothing recreates them.
        /// </summary>
        public void StopSearch()
        {
            this.worker.CancelAsync();
            this.Dispose();
        }

        public void CancelCurrentSearchAsync()
        {
            // Clearing the flag first stops RunWorkerCompleted from restarting the search that is
            // being cancelled.
            this.isRestartPending = false;
            this.worker.CancelAsync();
        }

        protected abstract string GetSearchQuery(string pattern, string dirPath);

        protected abstract IPropertyValueProvider GetPropertyValueProvider(OleDbDataReader oleDbReader);

        protected abstract IPropertyValueProvider GetPropertyValueProvider(string pathToFileOrDir);

        #endregion //End of Public

        #region Internals

        internal void SearchAsync()
        {
            // With an empty pattern or folder nothing starts, and lastSearchParams keeps its old
            // value.
            if (String.IsNullOrEmpty(this.searchPattern) || String.IsNullOrEmpty(this.searchDirPath))
            {
                return;
            }

            // Recorded before the busy check, so polling treats these parameters as already
            // searched even when the start waits for a restart.
            this.lastSearchParams = new[] { this.searchPattern, this.searchDirPath };
            if (!this.worker.IsBusy)
            {
                this.worker.RunWorkerAsync(this.lastSearchParams);
            }
            else
            {
                // A busy worker cannot be started again, so it is cancelled and RunWorkerCompleted
                // starts the new search.
                this.isRestartPending = true;
                this.worker.CancelAsync();
            }
        }

        internal void SetParams(string pattern, string dirPath)
        {
            this.searchPattern = pattern;
            this.searchDirPath = dirPath;
        }

        #endregion

        #region Handlers

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread, so RefreshSearch is posted to the dispatcher at idle
            // priority instead of being called here.
            if (this.ticksCount < TimerTickMaxCount)
            {
                this.CurrentDispatcher.BeginInvoke(
                    new Action(() => { this.RefreshSearch(); }),
                    DispatcherPriority.ApplicationIdle);
                ++this.ticksCount;
            }
            else
            {
                // After ten ticks polling stops and lastSearchParams is cleared, so the next
                // polling run starts a search even if the parameters are unchanged.
                this.timer.Stop();
                this.ticksCount = 0;
                this.lastSearchParams = null;
            }
        }

        private void RefreshSearch()
        {
            // String comparison is by value. A search starts only when nothing was searched yet or
            // the pattern or folder changed, e.g. after typing "re" and then "rep" between ticks.
            if (this.lastSearchParams == null)
            {
                this.SearchAsync();
            }
            else if (this.lastSearchParams[0] != this.searchPattern || this.lastSearchParams[1] != this.searchDirPath)
            {
                this.SearchAsync();
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // SearchAsync runs before the flag is cleared; by this point the worker is no longer
            // busy, so it starts with the latest parameters.
            if (this.isRestartPending)
            {
                this.SearchAsync();
                this.isRestartPending = false;
            }
        }

        private void Search()
        {
            // An OleDbException from connecting or building the query, or any other one that
            // escapes the inner handlers, makes the search fall back to walking the file system.
            try
            {
                this.ExecuteIndexedSearch();
            }
            catch (OleDbException)
            {
                this.ExecuteFrameworkSearch();
            }
        }

        private void ExecuteIndexedSearch()
        {
            // Connection string for the Windows Search OLE DB provider, which queries the system
            // index.
            string providerString = "Provider=Search.CollatorDSO;" +
                                    "Extended Properties=" + "\"" + "Application=Windows" + "\"";

            using (OleDbConnection connection = new OleDbConnection(providerString))
            {
                connection.Open();

                string queryString = this.GetSearchQuery(this.runningSearchParams[0], this.runningSearchParams[1]);

                using (OleDbCommand command = new OleDbCommand(queryString, connection))
                {
                    try
                    {
                        using (OleDbDataReader dataReader = command.ExecuteReader())
                        {
                            List<IPropertyValueProvider> results = new List<IPropertyValueProvider>();

                            try
                            {
                                while (dataReader.Read())
                                {
                                    // Checked for each row; on cancellation the method returns,
                                    // but the finally block below still runs.
                                    if (this.IsCancellationPending())
                                    {
                                        return;
                                    }

                                    var record = this.GetPropertyValueProvider(dataReader);

                                    results.Add(record);

                                    // Full chunks go out at 0 percent so listeners get progress
                                    // without completion; the list is copied before it is cleared.
                                    if (results.Count == this.searchSettings.ResultsChunkItemsCount)
                                    {
                                        this.worker.ReportProgress(0, results.ToArray());
                                        results.Clear();
                                    }
                                }
                            }
                            catch (OleDbException)
                            {
                            }
                            finally
                            {
                                // The remainder goes out at 100 percent, which completes the
                                // search. When nothing remains, the file-system walk runs instead,
                                // which also happens when the row count is an exact multiple of
                                // the chunk size or the read was cancelled. With a chunk size of
                                // 30, 75 rows give 30, 30 and then 15 at 100, while 60 rows give
                                // 30, 30 and then a walk.
                                if (results.Count > 0)
                                {
                                    this.worker.ReportProgress(100, results.ToArray());
                                    results.Clear();
                                }
                                else
                                {
                                    this.ExecuteFrameworkSearch();
                                }
                            }
                        }
                    }
                    catch (OleDbException)
                    {
                        // A failure of ExecuteReader on the query also falls back to the walk.
                        this.ExecuteFrameworkSearch();
                    }
                }

                connection.Close();
            }
        }

        private void ExecuteFrameworkSearch()
        {
            // Every "*" is removed and the rest is used as a regular expression, e.g. "*.txt"
            // becomes ".txt", where the dot matches any character.
            string searchPattern = this.runningSearchParams[0].Contains("*") ? this.runningSearchParams[0].Replace("*", String.Empty) : this.runningSearchParams[0];
            this.ExecuteFrameworkSearch(this.runningSearchParams[1], searchPattern);
        }

        private void ExecuteFrameworkSearch(string rootDir, string pattern)
        {
            // Breadth-first traversal: a queue of folders still to visit, starting with the root.
            Queue<string> folders = new Queue<string>();
            folders.Enqueue(rootDir);

            List<IPropertyValueProvider> tempResults = new List<IPropertyValueProvider>();

            try
            {
                // Tests the pattern once as a regex. An invalid pattern completes the search at
                // once with an empty result instead of throwing on every path.
                Regex.IsMatch(String.Empty, pattern.ToLowerInvariant());
            }
            catch (ArgumentException)
            {
                this.worker.ReportProgress(100, tempResults.ToArray());
                return;
            }

            while (folders.Count > 0)
            {
                if (this.IsCancellationPending())
                {
                    return;
                }
                var currentFolder = folders.Dequeue();

                // Matching uses the whole lower-cased path, not just the name, so a pattern can
                // match through a parent folder's name; the root folder itself can match too.
                if (Regex.IsMatch(currentFolder.ToLowerInvariant(), pattern.ToLowerInvariant()))
                {
                    this.ProcessFileOrDirMatch(tempResults, currentFolder);
                }

                // Folder searches skip listing files and test only folder paths.
                if (!this.SearchSettings.IsFolderSearch)
                {
                    // Errors while listing one folder are ignored, so an inaccessible or vanished
                    // folder does not stop the walk.
                    try
                    {
                        foreach (var existingFilePath in Directory.EnumerateFiles(currentFolder))
                        {
                            if (Regex.IsMatch(existingFilePath.ToLowerInvariant(), pattern.ToLowerInvariant()))
                            {
                                this.ProcessFileOrDirMatch(tempResults, existingFilePath);
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (DirectoryNotFoundException)
                    {
                    }
                    catch (PathTooLongException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }

                try
                {
                    // Subfolders are queued in file searches too, because the walk needs them to
                    // reach deeper files.
                    foreach (var subfolder in Directory.EnumerateDirectories(currentFolder))
                    {
                        folders.Enqueue(subfolder);
                    }
                }
                catch (ArgumentException)
                {
                }
                catch (DirectoryNotFoundException)
                {
                }
                catch (PathTooLongException)
                {
                }
                catch (IOException)
                {
                }
                catch (System.Security.SecurityException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            // The final report goes out at 100 percent even when empty, so FileSearchCompleted
            // still fires.
            this.worker.ReportProgress(100, tempResults.ToArray());
            tempResults.Clear();
        }

        /// <summary>
        /// Wraps a matched path and, each time the list reaches ResultsChunkItemsCount, sends a
        /// copy at 0 percent and clears the list, the same way the indexed search chunks its rows.
        /// </summary>
        private void ProcessFileOrDirMatch(List<IPropertyValueProvider> tempResults, string pathToFileOrDir)
        {
            var currentRecord = this.GetPropertyValueProvider(pathToFileOrDir);

            tempResults.Add(currentRecord);

            if (tempResults.Count == this.searchSettings.ResultsChunkItemsCount)
            {
                this.worker.ReportProgress(0, tempResults.ToArray());
                tempResults.Clear();
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; a cancel requested before it starts ends the run with a
            // cancelled completion.
            if (this.IsCancellationPending())
            {
                return;
            }

            // The argument is the two-item array that SearchAsync passed to RunWorkerAsync.
            this.runningSearchParams = (string[])e.Argument;
            this.Search();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the thread that started the worker; chunks that arrive after a cancel are
            // dropped.
            if (this.IsCancellationPending())
            {
                return;
            }

            IPropertyValueProvider[] searchResults = (IPropertyValueProvider[])e.UserState;

            // Counts add up across chunks: 30, 30 and 15 give 75 in the completion event, after
            // which the total is reset.
            this.totalFilesCount += searchResults.Length;

            // Empty arrays, such as a final report with nothing left over, raise no progress
            // event.
            if (this.FileSearchProgressChanged != null && searchResults.Length > 0)
            {
                FileSearchProgressChangedEventArgs args = new FileSearchProgressChangedEventArgs(searchResults);

                this.FileSearchProgressChanged(this, args);
            }

            if (e.ProgressPercentage == 100 && this.FileSearchCompleted != null)
            {
                this.FileSearchCompleted(this, new FileSearchCompletedEventArgs(this.totalFilesCount));
                this.totalFilesCount = 0;
            }
        }

        #endregion //End of Handlers

        private bool IsCancellationPending()
        {
            // Each call made while a cancel is pending posts another cancelled completion to the
            // dispatcher, carrying the count so far and then resetting it.
            if (this.worker.CancellationPending)
            {
                if (this.FileSearchCompleted != null)
                {
                    this.CurrentDispatcher.BeginInvoke(new Action(() => {
                             this.FileSearchCompleted(this, new FileSearchCompletedEventArgs(this.totalFilesCount, true));
                             this.totalFilesCount = 0;
                         }));
                }

                return true;
            }

            return false;
        }

        private void InitNewWorkerAndTimer()
        {
            this.timer = new Timer()
                             {
                                 Interval = this.searchSettings.SearchTimerInterval
                             };

            this.worker = new BackgroundWorker();
            this.worker.WorkerSupportsCancellation = true;
            this.worker.WorkerReportsProgress = true;

            // Removing handlers first does nothing when none are attached and keeps each handler
            // attached only once.
            this.UnsubscribeFromEvents();
            this.SubscribeForEvents();
        }

        #region IDisposable members

        private void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Handlers are detached before disposal, so no further ticks or worker callbacks
                // reach this provider.
                this.UnsubscribeFromEvents();

                this.timer.Dispose();
                this.worker.Dispose();
            }
        }

        #endregion

        #region Events Subscription

        private void SubscribeForEvents()
        {
            this.timer.Elapsed += new ElapsedEventHandler(this.Timer_Elapsed);

            this.worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.Worker_ProgressChanged);
        }

        private void UnsubscribeFromEvents()
        {
            this.timer.Elapsed -= new ElapsedEventHandler(this.Timer_Elapsed);

            this.worker.DoWork -= new DoWorkEventHandler(this.Worker_DoWork);
            this.worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            this.worker.ProgressChanged -= new ProgressChangedEventHandler(this.Worker_ProgressChanged);
        }

        #endregion //End of Subscription
    }
}
