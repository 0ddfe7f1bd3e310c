using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Represents TestList folder items on explorer tree
    /// </summary>
    public class TestListFolderNode : FileBasedNodeCollection
    {
        public static readonly string TESTLISTSFOLDER_FILENAME = "TestLists";
        private ObservableCollection<TestListNode> testListNodes;
        /// <summary>
        /// Guid.Empty means no enumeration is current, so pending test-list nodes from any earlier
        /// scan are discarded.
        /// </summary>
        private Guid _currentEnumerationInstanceId = Guid.Empty;

        /// <summary>
        /// Використую для синхронізації операції додавання вузла до колекції даної ноди,
        /// функція Refresh() є рекурсивною, так що без цієї синхронізації можуть виникати ексепшини
        /// про операції та розмір колекції, що була змінена, доки працювала епумератор
        /// </summary>
        private object childrenTestListsLock = new object();

        #region Constructors
        /// <summary>
        /// Creates new TestListFolderNode
        /// </summary>
        /// <param name="parent">Cannot be null</param>
        /// <param name="path"></param>
        public TestListFolderNode(FileBasedNodeCollection parent, string path) 
            : base(parent, path)
        {
        }
        #endregion

        /// <summary>
        /// Test lists folder children, including test lists
        /// </summary>
        public ObservableCollection<TestListNode> TestListNodes
        {
            get
            {
                // Built lazily from Children and sorted by FriendlyName; Refresh sets it back to
                // null so the next read rebuilds it.
                if (testListNodes == null)
                {
                    testListNodes = new ObservableCollection<TestListNode>();

                    foreach (var node in Children.ToList().Where(x => x != null).OrderBy(tln => tln.FriendlyName))
                    {
                        if (node is TestListNode)
                            testListNodes.Add(node as TestListNode);
                    }
                }

                return testListNodes;
            }
        }

        /// <summary>
        /// Стоп процесу сканування поточної папки. Використовується для зупинки попереднього сканування, якщо інше почався.
        /// Аналогічно до процесу сканування результатів RunResultFolderNode.
        /// </summary>
        internal void InterruptLoadingLists()
        {
            // Workers compare their captured id with this one before adding a node, so they stop
            // adding after this call.
            _currentEnumerationInstanceId = Guid.Empty;
        }

        /// <summary>
        /// This methods completely re-populates the folder using the disk ignoring what was in the memory
        /// </summary>
        /// <param name="strFolderPath">This can be used to re-populate the folder from a different location, should always be null when called by outside classes</param>
        /// <param name="bWait"></param>
        /// <param name="completionAction"></param>
        public void Refresh(string strFolderPath = null, bool bWait = true, Action completionAction = null)
        {
            if (strFolderPath == null)
                strFolderPath = FilePath;

            if (!Directory.Exists(strFolderPath))
            {
                return;
            }

            // Refresh must run on the UI thread, because it clears Children and the wait below
            // blocks the dispatcher; other threads re-enter it synchronously there.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                TraceInfo.Warning.WriteLine("Re-running on Dispatcher thread...");
                Application.Current.Dispatcher.Invoke((Action<string, bool, Action>)this.Refresh, strFolderPath, bWait, completionAction);
                return;
            }

            try
            {
                //clear lists in the tree
                lock (this.childrenTestListsLock)
                {
                    Children.Clear();
                }

                // Replace thread enumeration instance id to invalidate ongoing loadings if any.
                _currentEnumerationInstanceId = Guid.NewGuid();

                // Starts at 1 for the enumerating thread itself; each found file adds one, so the
                // wait ends only after enumeration and every file are done.
                var countdownEvent = new CountdownEvent(1);
                int iAcceptedFilesCount = 0;
                ThreadPool.QueueUserWorkItem((objEnumerationInstanceId) =>
                {
                    // Capturing the enumeration instance id here outside the while loop
                    // so the thread can exist for its lifetime (not be replaced) while trying to parse and add lists.
                    // This check will be performed once a new list is ready to be added to the tests (UI thread).
                    var enumerationInstanceId = (Guid)objEnumerationInstanceId;

                    try
                    {
                        TraceInfo.Uncategorized.WriteLine("Enumerating test list files in \"{0}\"...", strFolderPath);
                        string strFilter = GeneralUtilities.PathJoin(false, strFolderPath, "*.aiilist");
                        int countTestListFilesFound = 0;

                        foreach (var file in Kernel32Helper.EnumFiles(strFilter).Where(fd => (fd.dwFileAttributes & FileAttributes.Directory) == 0))
                        {
                            countTestListFilesFound++;

                            // Counted before the worker is queued so the count cannot reach zero
                            // while a file is still pending.
                            countdownEvent.AddCount(1);

                            string strFilePath = GeneralUtilities.PathJoin(false, strFolderPath, file.cFileName);

                            // Mark as SourceControlStatus.Conflicted to ensure immediate update
                            // (if the source control status querying lags behind):

                            // Processes a test list, including syncronizing it with any existing thumbnail
                            Action<string> processorAction = (strFilePathParam) =>
                            {
                                bool actionQueued = false;
                                try
                                {
                                    TestList testList = TestList.LoadFromFile(strFilePathParam);
                                    var currentProject = ((Parent as ProjectNode).Project);

                                    Action action = () =>
                                    {
                                        try
                                        {
                                            if (enumerationInstanceId != _currentEnumerationInstanceId)
                                            {
                                                TraceInfo.Warning.WriteLine("This node will not be created because it belongs to an enumeration that has been replaced by a new one.");
                                                return;
                                            }

                                            TestListNode node = new TestListNode(this, strFilePathParam, testList);
                                            // Conflicted forces the tree to refresh this node's
                                            // status even if the source control query is slower.
                                            node.SourceControlStatus = SourceControlStatus.Conflicted;

                                            // A list from another project or with no project id is
                                            // rewritten to belong to the current one and saved.
                                            if (testList.ProjectId == Guid.Empty || testList.ProjectId != currentProject.Id)
                                            {
                                                testList.ProjectId = currentProject.Id;
                                                node.SaveFileAsync();
                                            }
                                            lock (this.childrenTestListsLock)
                                            {
                                                this.Children.Add(node);
                                            }
                                            Interlocked.Increment(ref iAcceptedFilesCount);
                                        }
                                        catch (Exception ex)
                                        {
                                            TraceInfo.Error.ReportException(ex);
                                        }
                                        finally
                                        {
                                            // With bWait false, the action runs later on the
                                            // dispatcher, so it signals here; with bWait true, the
                                            // worker's finally signals instead. Exactly one signal
                                            // per file either way.
                                            if (bWait == false)
                                            {
                                                // Signal the countdownEvent in a background thread; otherwise we're holding up the thread running
                                                // the lambda callback from Application.Current.Dispatcher.BeginInvoke().
                                                // This is especially significant when there are 100+ test list files (which is what we have on the main Test Studio sample project),
                                                // in which case there could be contention for resources amongst the numerous threads running this lambda.
                                                countdownEvent.Signal();
                                            }
                                        }
                                    };

                                    // With bWait the node is created on the worker thread itself,
                                    // because the UI thread is blocked in countdownEvent.Wait.
                                    if (bWait)
                                        action();
                                    else
                                    {
                                        Application.Current.Dispatcher.BeginInvoke(action);
                                        actionQueued = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceInfo.Error.ReportException(ex, "Cannot load test list '{0}'!", strFilePathParam);

                                    // A load failure shows a dialog for each bad file, from the
                                    // worker thread.
                                    MessageBoxes.ShowErrorDialog("Unable to load test list '{0}'! Please try loading the project again.".FormatWith(strFilePathParam));
                                }
                                finally
                                {
                                    if (bWait || !actionQueued)
                                 // This is especially significant when there are 100+ test list files (which is what we have on the main Test Studio sample project),
                                 // in which case there could be contention for resources amongst the numerous threads.
                                    countdownEvent.Signal();
                                }
                            };

                            try
                            {
                                ThreadPool.QueueUserWorkItem(objFileName => processorAction((string)objFileName), strFilePath);
                            }
                            catch (Exception ex)
                            {
                                TraceInfo.Error.ReportException(ex, "Failed to launch worker thread on file \"{0}\".", strFilePath);
                                // If queuing fails the worker never runs, so its count is released
                                // here to keep Wait from hanging.
                                countdownEvent.Signal();
                            }
                        }

                        TraceInfo.Uncategorized.WriteLine("{0} test lists found.", countTestListFilesFound);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex, "Failed to enumerate test lists in folder \"{0}\".", strFolderPath);
                    }
                    finally
                    {
                        // Releases the initial count of 1, even when enumeration throws.
                        countdownEvent.Signal();
                    }
                }, _currentEnumerationInstanceId);

                Action<object> actionDiscardTestListNodesIfSurplus = dummyParam1 =>
                {
                    try
                    {
                        // With bWait this runs on the UI thread and blocks it until all files are
                        // processed.
                        countdownEvent.Wait();
                        TraceInfo.Uncategorized.WriteLine("All files parsed and {0} viewmodels added.", iAcceptedFilesCount);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                // Force re-getter of the TestListNodes collection (instead of discarding surplus).
                                testListNodes = null;
                                if (completionAction != null)
                                    completionAction();
                            }
                            catch (Exception ex)
                            {
                                TraceInfo.Error.ReportException(ex);
                            }
                        }), DispatcherPriority.Send);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex);
                    }
                };

                WaitCallback callback = new WaitCallback(actionDiscardTestListNodesIfSurplus);

                // bWait makes Refresh return only after all lists are loaded and completionAction
                // has run; otherwise it returns at once and completion runs later.
                if (bWait)
                    Application.Current.Dispatcher.Invoke(callback, DispatcherPriority.Send, new object() /* dummy param */);
                else
                    ThreadPool.QueueUserWorkItem(callback);
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Failure when launching test list enumeration callbacks on folder \"{0}\".", strFolderPath);
            }
        }

        /// <summary>
        /// Indicates if this node will display its cloud status on the project tree
        /// </summary>
        public override bool DisplaysSourceControlStatus
        {
            get
            {
                return true;
            }
        }
    }
}
