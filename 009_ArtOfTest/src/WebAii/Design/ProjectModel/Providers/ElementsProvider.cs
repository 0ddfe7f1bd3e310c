/*
 * Keeps the project's elements tree and a cache that maps each extracted element descriptor to the
 * path of the test file it came from. Loading runs on a lazily created MTA dispatcher. Test files
 * are split into chunks, and each chunk is extracted by its own task. A continuation then merges
 * the results into the tree, raises the load events on the UI thread and regenerates element code.
 * A cancel flag set by Clear and RefreshElements makes pending work skip its merge and its
 * notifications. When a test is replaced, the descriptors extracted for it are swapped for the
 * test's own element nodes, once per test id, after those nodes take data from the matching tree
 * nodes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.BaseUI.Actions;
using DispatcherFactory = Telerik.TestStudio.BaseUI.Actions.DispatcherFactory;
using Autofac;
using Telerik.TestStudio.BaseUI.Common;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Item lookup and update through the base members are not supported; callers work through
    /// ElementsTree, RootNode and CachedDescriptors instead.
    /// </summary>
    public class ElementsProvider : BaseProvider<LightElementNode>
    {
        /// <summary>
        /// Returned from GetReporterKey.
        /// </summary>
        public const string PROGRESS_REPORTER_KEY = "ElementsProviderReporterKey";
        /// <summary>
        /// Number of test file paths handed to one extractor in LoadInternal; with chunks of at
        /// most 150 paths, 400 files give chunks of 150, 150 and 100, so three extraction tasks
        /// run.
        /// </summary>
        private const int FILE_PATHS_CHUNK_SIZE = 150;
        /// <summary>
        /// Value is the full path of the test file; ExcludeElementsByTestPath and
        /// ReplaceExtractedElementsInternal find a test's descriptors by comparing against this
        /// path.
        /// </summary>
        private readonly ConcurrentDictionary<ElementDescriptor, string> _cachedDescriptors = new ConcurrentDictionary<ElementDescriptor, string>();
        /// <summary>
        /// Filled by CollectDirtyNodes with each dirty descriptor and its file path; every new
        /// extractor gets its own copy, and replacement removes the entries it swaps out.
        /// </summary>
        private readonly Dictionary<ElementDescriptor, string> _dirtyDescriptors = new Dictionary<ElementDescriptor, string>();
        private ElementsTree _elementsTree;
        /// <summary>
        /// Set by Clear and RefreshElements and reset at the start of both loads; the extraction
        /// continuation, RemoveChildNodes and CollectDirtyNodes check it so they stop after a
        /// reset.
        /// </summary>
        private bool _isCancelLoading;
        /// <summary>
        /// Unique ids of tests whose elements were already replaced; only Clear creates a new list,
        /// so RefreshElements keeps them.
        /// </summary>
        private List<Guid> _mergedTests = new List<Guid>();
        private Dispatcher _taskDispatcher;


        public event Action ElementsReplacementStarted;
        public event Action ElementsReplacementEnded;

        private Dispatcher TaskDispatcher
        {
            // Created on first access; Clear shuts it down and sets the field to null, so the next
            // access creates a new dispatcher thread.
            get { return _taskDispatcher ?? (_taskDispatcher = DispatcherFactory.CreateDispatcher("ElementsProviderTaskDispatcher", ApartmentState.MTA)); }
        }

        private TestsProvider TestsProvider
        {
            // Uses the unkeyed registration when there is one, otherwise the one keyed by the
            // project's VS project path.
            get { return AppContainer.IsRegistered<TestsProvider>() ? AppContainer.Resolve<TestsProvider>() : AppContainer.ResolveKeyed<TestsProvider>(Project.VsProjectPath); }
        }

        public ElementsTree ElementsTree
        {
            get { return _elementsTree; }
        }

        public ConcurrentDictionary<ElementDescriptor, string> CachedDescriptors
        {
            get { return _cachedDescriptors; }
        }

        public LightElementNode RootNode { get; private set; }

        public override bool TryUpdateItem(LightElementNode item)
        {
            throw new NotSupportedException();
        }

        public override LightElementNode GetItem(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Extracts from one file synchronously on the calling thread, caches each descriptor
        /// against that file and merges them into the current tree, so ElementsTree must already
        /// exist.
        /// </summary>
        public override void Load(string location)
        {
            _isCancelLoading = false;
            var descriptors = ExtractElements(location);
            foreach (ElementDescriptor desc in descriptors)
            {
                lock (_cachedDescriptors)
                {
                    _cachedDescriptors.Add(desc, location);
                }
            }
            MergeElements(descriptors);
        }
        
        /// <summary>
        /// Full reset: unlike RefreshElements it also shuts down the task dispatcher and forgets
        /// merged tests. The shutdown is only queued, so work already queued may still run, and the
        /// cancel flag set first makes that work skip its merge.
        /// </summary>
        public override void Clear()
        {
            _isCancelLoading = true;
            _cachedDescriptors.Clear();
            if(_elementsTree != null)
                _elementsTree.ElementRemoved -= ElementsTree_ElementRemoved;

            _elementsTree = null;
            RootNode = null;
            Project = null;

            if (_taskDispatcher != null)
            {
                _taskDispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
                _taskDispatcher = null;
            }

            _mergedTests = new List<Guid>();
        }

        /// <summary>
        /// Same reset as Clear, but the dispatcher and the merged test ids are kept, so the next
        /// load reuses the same thread and tests already replaced are not replaced again.
        /// </summary>
        public void RefreshElements()
        {
            _isCancelLoading = true;
            _cachedDescriptors.Clear();
            if (_elementsTree != null)
                _elementsTree.ElementRemoved -= ElementsTree_ElementRemoved;

            _elementsTree = null;
            RootNode = null;
            Project = null;
        }

        /// <summary>
        /// Keeps the cache in step when the tree removes an element on its own.
        /// </summary>
        private void ElementsTree_ElementRemoved(ElementDescriptor elementDescriptor)
        {
            if(_cachedDescriptors.ContainsKey(elementDescriptor))
                _cachedDescriptors.Remove(elementDescriptor);
        }

        /// <summary>
        /// Runs LoadInternal on the task dispatcher and blocks until it returns, which includes its
        /// wait for the merge.
        /// </summary>
        public void Load(List<string> testFiles)
        {
            TaskDispatcher.Invoke(() => LoadInternal(testFiles), DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Queues LoadInternal on the task dispatcher and returns at once.
        /// </summary>
        public void LoadAsync(List<string> testFiles)
        {
            TaskDispatcher.BeginInvoke(new Action(() => LoadInternal(testFiles)), DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Project must be set before this runs. It builds a new tree, hands it to the project and
        /// points RootNode at its root before any extraction starts.
        /// </summary>
        private void LoadInternal(List<string> testFiles)
        {
            _isCancelLoading = false;
            try
            {
                ProjectLocation = Project.ProjectFullPath;
                _elementsTree = new ElementsTree(Project);
                _elementsTree.ElementRemoved += ElementsTree_ElementRemoved;
                Project.Elements = _elementsTree;

                RootNode = new LightElementNode(ElementsTree.Root);

                // Stays off while the tree is filled. It is turned back on either for an empty
                // file list or after a merge that was not cancelled, and in the second case
                // element code is regenerated once.
                Project.DisableProjectCodeGen = true;

                ReportStart();

                // With no files the empty root is reported as loaded and progress reporting stops
                // at once.
                if (testFiles.Count == 0)
                {
                    Project.DisableProjectCodeGen = false;
                    InvokeOnUIThread(() =>
                                         {
                                             OnItemLoaded(RootNode);
                                             OnLoadCompleted();

                                             ProgressReporter.IsReporting = false;
                                         }, false);
                    return;
                }

                Stopwatch sw = new Stopwatch();
                sw.Start();

                var testFilesChunks = testFiles.Split(FILE_PATHS_CHUNK_SIZE);
                var chunkExtractTasks = new List<Task>();
                var extractors = new List<ElementExtractor>();
                foreach (var testFileChunk in testFilesChunks)
                {
                    // Each extractor gets its own copies of the dirty descriptors and cached
                    // tests, so the parallel tasks do not share these collections.
                    var extractor = new ElementExtractor(new Dictionary<ElementDescriptor, string>(_dirtyDescriptors), 
                                                            new List<TestBase>(TestsProvider.CachedTests),
                                                            ProgressReporter, testFileChunk.ToArray());
                    extractors.Add(extractor);
                    // Tasks are created unstarted and are only started after the continuation over
                    // them is registered.
                    var extractTask = new Task(() => extractor.Start());
                    chunkExtractTasks.Add(extractTask);
                }

                // Runs once every chunk task has finished. Extraction time and merge time are
                // traced separately, and all extracted descriptors are merged in one pass.
                var continuationTask = Task.Factory.ContinueWhenAll(chunkExtractTasks.ToArray(), (ts) =>
                {
                    sw.Stop();
                    TraceInfo.TestStudio.WriteLine("Extract elements time: " + sw.Elapsed);
                    sw.Reset();
                    sw.Start();
                    // If Clear or RefreshElements ran during extraction, the results are dropped
                    // and nothing is merged.
                    if (!_isCancelLoading)
                    {
                        var descriptors = new Dictionary<ElementDescriptor, string>();
                        extractors.ForEach((e) =>
                        {
                            _cachedDescriptors.AddRange(e.ExtractedDescriptors);
                            descriptors.AddRange(e.ExtractedDescriptors);
                        });
                        MergeElements(descriptors.Keys);
                    }
                    sw.Stop();
                    TraceInfo.TestStudio.WriteLine("Merge elements time: " + sw.Elapsed);

                    InvokeOnUIThread(() =>
                    {
                        // Checked again because a reset may happen while the merge runs.
                        if (!_isCancelLoading)
                        {
                            ProgressReporter.TotalCount = 0;
                            OnItemLoaded(RootNode);
                            OnLoadCompleted();
                        }
                    }, false);

                    TraceInfo.TestStudio.WriteLine("Total Elements count: " + _cachedDescriptors.Count);
                    // After a cancelled load, code generation stays disabled on that project
                    // object.
                    if (!_isCancelLoading)
                    {
                        Project.DisableProjectCodeGen = false;
                        Project.RegenerateElementsCode();
                    }
                });
                chunkExtractTasks.ForEach(t => t.Start());
                // Holds the dispatcher thread until the merge is done, so load or replacement work
                // queued later on this dispatcher does not run against a half-filled tree.
                Task.WaitAll(continuationTask);
            }
            catch (Exception ex)
            {
                // A failure inside the continuation comes back from WaitAll as an
                // AggregateException and is traced here as well.
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        /// <summary>
        /// Removes from the cache and the tree every descriptor cached against exactly this path,
        /// using a case-sensitive comparison, and then ends progress reporting on the UI thread.
        /// </summary>
        public void ExcludeElementsByTestPath(string path)
        {
            ReportStart();
            lock (_cachedDescriptors)
            {
                var descriptorsList = CachedDescriptors.Where((kvp) => kvp.Value == path).Select((kvp) => kvp.Key).ToList();

                descriptorsList.ForEach((desc) =>
                {
                    CachedDescriptors.Remove(desc);
                    ElementsTree.Remove(desc);
                });
            }
            
            InvokeOnUIThread(() =>
            {
                OnLoadCompleted();
                ProgressReporter.IsReporting = false;
            }, false);
        }


        protected override string GetReporterKey()
        {
            return PROGRESS_REPORTER_KEY;
        }

        /// <summary>
        /// Runs a single-file extractor synchronously and returns only the descriptors without
        /// their paths; the cache and the tree are left unchanged.
        /// </summary>
        public IList<ElementDescriptor> ExtractElements(string filePath)
        {
            var descriptorsCache = new List<ElementDescriptor>();

            var extractor = new ElementExtractor(new Dictionary<ElementDescriptor, string>(_dirtyDescriptors), new List<TestBase>(TestsProvider.CachedTests), ProgressReporter, new string[] { filePath });
            var descriptors = extractor.ExtractElements(filePath);
            descriptorsCache.AddRange(descriptors.Select((k) => k.Key));

            return descriptorsCache;
        }

        /// <summary>
        /// If the descriptor has no branch, it stays in the cache but is not added to the tree.
        /// </summary>
        public void AddElementDescriptor(ElementDescriptor desc, string filePath)
        {
            _cachedDescriptors.Add(desc, filePath);

            try
            {
                ElementNode node = desc.GetBranch();
                if (node == null)
                    return;

                node.SetProject(Project);
                ElementsTree.Merge(node, false);
            }
            catch(Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex);
            }
        }

        private void OnElementsReplacementStarted()
        {
            if (ElementsReplacementStarted != null)
                ElementsReplacementStarted();
        }

        private void OnElementsReplacementEnded()
        {
            if (ElementsReplacementEnded != null)
                ElementsReplacementEnded();
        }

        /// <summary>
        /// Only Test instances are handled. In the WebAii SKU a request to wait is ignored and the
        /// work runs asynchronously. Started is raised on the calling thread, and Ended is raised
        /// on the dispatcher thread in a finally block, so every Started is followed by an Ended
        /// even when the replacement throws.
        /// </summary>
        public void ReplaceExtractedElements(TestBase test, bool wait = false)
        {
            if (!(test is Test))
                return;
            if (wait && Orchestrator.Current != null && Orchestrator.Current.SKU == ArtOfTest.Common.Design.DesignSKU.WebAii)
                wait = false;

            OnElementsReplacementStarted();

            Action task = () =>
                {
                    try
                    {
                        ReplaceExtractedElementsInternal(test);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.TestStudio.ReportException(ex);
                    }
                    finally
                    {
                        OnElementsReplacementEnded();
                    }
                };

            if (!wait)
            {
                TaskDispatcher.BeginInvoke(task);
            }
            else
            {
                // While the caller blocks on Invoke, this static list flag is switched on; it is
                // restored in finally even if Invoke throws.
                bool backup = ObservableList<LightElementNode>.UseAsync;
                try
                {
                    ObservableList<LightElementNode>.UseAsync = true;
                    TaskDispatcher.Invoke(task);
                }
                finally
                {
                    ObservableList<LightElementNode>.UseAsync = backup;
                }
            }
        }

        /// <summary>
        /// Works in three steps: copy data from matched tree nodes into the test's nodes, remove
        /// the test's old descriptors and their child nodes from the tree and the caches, then
        /// merge the test's nodes keyed by the test path.
        /// </summary>
        private void ReplaceExtractedElementsInternal(TestBase test)
        {
            ElementsTree elementsTree = ElementsTree;

            // Each test's elements are replaced at most once. The ids are kept until Clear resets
            // the list.
            if (_mergedTests.Contains(test.UniqueId))
                return;

            // Paths are compared without regard to case here, unlike in ExcludeElementsByTestPath.
            List<ElementDescriptor> cachedTestDesc = CachedDescriptors.Where((kvp) => kvp.Value.ToLower() == test.GetFullPath().ToLower()).Select((d) => d.Key).ToList();
            // A test with no cached descriptors is not recorded in _mergedTests, so a later call
            // tries it again.
            if (cachedTestDesc.Count == 0)
                return;

            var testCase = test as Test;
            string key = test.GetFullPath();
            var nodesToMerge = testCase.GetElementNodes();

            // The tree is null after Clear or RefreshElements, and then nothing is replaced.
            if (elementsTree == null)
                return;

            // Must come before the removal loop, because it looks up nodes that are still in the
            // tree.
            ReplaceExtractedElementsRecursive(nodesToMerge, cachedTestDesc);

            cachedTestDesc.ForEach((ElementDescriptor d) =>
            {
                elementsTree.Remove(d);
                FixBaseUri(d);
                ElementNode eNode = d.GetBranch();
                RemoveChildNodes(eNode);
                _cachedDescriptors.Remove(d);
                _dirtyDescriptors.Remove(d);
            });

            foreach (ElementNode node in nodesToMerge)
            {
                // A node whose descriptor is already cached, for example under another test, is
                // skipped and keeps its current owner and path.
                if (!_cachedDescriptors.ContainsKey(node.AssociatedDescriptor))
                {
                    _cachedDescriptors.Add(node.AssociatedDescriptor, key);
                    node.AssociatedDescriptor.OwnerTest = testCase;
                    elementsTree.Merge(node, false);
                }
            }

            _mergedTests.Add(test.UniqueId);
        }

        /// <summary>
        /// A base URL is filled in from the recorder base URL in the user settings only when the
        /// compare mode is absolute and the base URL is null or empty; other URIs are left
        /// unchanged.
        /// </summary>
        private void FixBaseUri(ElementDescriptor d)
        {
            PageUri pageUri = d.PageUri as PageUri;
            if (pageUri != null && pageUri.CompareMode == PageUriCompareMode.Absolute)
                if (string.IsNullOrEmpty(pageUri.BaseUrl))
                    pageUri.BaseUrl = Project.UserSettings.RecorderBaseUrl;
        }

        /// <summary>
        /// Walks the subtree depth-first and removes each descendant's descriptor after that
        /// descendant's own children; the node passed in is not removed here, because the caller
        /// removes it.
        /// </summary>
        private void RemoveChildNodes(ElementNode node)
        {
            if(node == null)
                return;

            ElementsTree elementsTree = ElementsTree;

            foreach (var childNode in node.Children)
            {
                RemoveChildNodes(childNode);
                if (_isCancelLoading)
                    break;

                // Reads the property again, so the walk stops if the tree was reset while it was
                // running.
                if (ElementsTree == null)
                    return;

                if (elementsTree != null)
                {
                    elementsTree.Remove(childNode.AssociatedDescriptor);
                }
            }
        }

        /// <summary>
        /// Adds every cached descriptor whose branch is dirty; entries that are already present
        /// keep the path they were first stored with.
        /// </summary>
        public void CollectDirtyNodes()
        {
            if (_isCancelLoading)
                return;

            var tree = ElementsTree;
            var dirtyDict = _dirtyDescriptors;
            var descDict = CachedDescriptors;
            if(tree == null || dirtyDict == null || descDict == null)
                return;

            foreach (var desc in descDict.Where((d) => d.Key != null && d.Key.GetBranch() != null && d.Key.GetBranch().IsDirty))
            {
                if (!dirtyDict.ContainsKey(desc.Key))
                    dirtyDict.Add(desc.Key, descDict[desc.Key]);
            }
        }

        /// <summary>
        /// Rebases cached paths by removing every occurrence of the old location and then prefixing
        /// the new one: with old "C:\A" and new "D:\B", "C:\A\t.tstest" becomes "\t.tstest" and
        /// then "D:\B\t.tstest". Keys are copied to a list first, so values can be assigned inside
        /// the loop.
        /// </summary>
        public override void UpdateProjectLocation(string newLocation)
        {
            string locDiff = ProjectLocation;
            base.UpdateProjectLocation(newLocation);

            foreach (var descriptor in new List<ElementDescriptor>(CachedDescriptors.Keys))
            {
                string loc = CachedDescriptors[descriptor];
                loc = loc.Replace(locDiff, "");
                loc = ProjectLocation + loc;
                CachedDescriptors[descriptor] = loc;
            }
            
        }

        /// <summary>
        /// Null means every cached descriptor. A descriptor that throws is traced and the rest are
        /// still merged.
        /// </summary>
        private void MergeElements(IEnumerable<ElementDescriptor> descriptors = null)
        {
            if (descriptors == null)
                descriptors = CachedDescriptors.Keys.ToList();

            foreach (var descriptor in descriptors)
            {
                try
                {
                    //We found that some descriptors the PageUrl has a baseUri of null. This will kill all cases when the search criterias do not have any URL search criteria id's.
                    FixBaseUri(descriptor);

                    ElementNode node = descriptor.GetBranch();
                    if (node == null)
                        continue;

                    node.SetProject(Project);
                    ElementsTree.Merge(node, false);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                }
            }
        }

        /// <summary>
        /// Puts the reporter into indeterminate mode at zero; callers turn reporting off again on
        /// the UI thread when they finish.
        /// </summary>
        private void ReportStart()
        {
            InvokeOnUIThread(() =>
                {
                    ProgressReporter.OperationName = "Extracted";
                    ProgressReporter.TotalCount = 0;
                    ProgressReporter.ReportProgress(0);
                    ProgressReporter.IsIndeterminate = true;
                    ProgressReporter.IsReporting = true;
                }, false);
        }

        /// <summary>
        /// Walks the test's nodes together with the tree. The tree node matched for a parent is
        /// passed down as the scope for its children, and when no parent match exists the search
        /// falls back to the root's children.
        /// </summary>
        private void ReplaceExtractedElementsRecursive(ElementNode[] elementNodes, List<ElementDescriptor> cachedTestDesc, ElementNode parentNode = null)
        {
            foreach (ElementNode elementNode in elementNodes)
            {
                if (elementNode.AssociatedDescriptor != null)
                {
                    FixBaseUri(elementNode.AssociatedDescriptor);

                    // The find expressions must match in both directions, so a descriptor that
                    // matches only one way does not count.
                    ElementDescriptor descriptor = cachedTestDesc.FirstOrDefault((d) =>
                                                                                    d.FindExpressionInfo.Match(elementNode.AssociatedDescriptor.FindExpressionInfo) &&
                                                                                    elementNode.AssociatedDescriptor.FindExpressionInfo.Match(d.FindExpressionInfo)
                                                                                );
                    // Application nodes that match nothing directly are tried against Silverlight
                    // descriptors by way of the application node in their branch.
                    if (descriptor == null && elementNode.NodeData.Kind == (int)ElementDescriptorKind.Application)
                        descriptor = MatchSilverlightAppElementDescriptor(cachedTestDesc, elementNode);
                    
                    ElementNode eNode = null;
                    if (descriptor != null)
                    {
                        if(parentNode != null)
                            eNode = ElementsTree.FindNode(parentNode.Children, elementNode);
                        else
                            eNode = ElementsTree.FindNode(ElementsTree.Root.Children, elementNode);


                        if (eNode == null)
                        {
                            // When the node is not under the expected parent, the search falls
                            // back to the cached descriptor's branch.
                            eNode = ElementsTree.Find(descriptor.GetBranch());
                        }

                        if(eNode == null)
                        {
                            TraceInfo.Error.WriteLine("Unable to find element to match on replacing object. Element: " + descriptor);
                        }
                        else
                        {
                            // FindDialog takes data from the tree node's parent, and Window, Frame
                            // and Popup from the nearest ancestor of the same kind. All other
                            // kinds also take the technology, HTML control and control types from
                            // the tree node.
                            switch ((ElementDescriptorKind)elementNode.NodeData.Kind)
                            {
                                case ElementDescriptorKind.FindDialog:
                                    UpdateContainerNodeFromNode(elementNode, eNode.Parent);
                                    break;
                                case ElementDescriptorKind.Window:
                                case ElementDescriptorKind.Frame:
                                case ElementDescriptorKind.Popup:
                                    ElementNode containerNode = LocateElementNodeParentOfType(eNode, elementNode.NodeData.Kind);
                                    UpdateContainerNodeFromNode(elementNode, containerNode);
                                    break;
                                case ElementDescriptorKind.Application:
                                    UpdateTestNodeFromExtractedNode(elementNode, eNode);
                                    break;
                                default:
                                    UpdateTestNodeFromExtractedNode(elementNode, eNode);
                                    elementNode.AssociatedDescriptor.FindExpressionInfo.TechnologyType = eNode.AssociatedDescriptor.FindExpressionInfo.TechnologyType;
                                    elementNode.AssociatedDescriptor.HtmlControlType = eNode.AssociatedDescriptor.HtmlControlType;
                                    elementNode.AssociatedDescriptor.FindExpressionInfo.ControlType = eNode.AssociatedDescriptor.FindExpressionInfo.ControlType;
                                    break;
                            }
                        }
                    }

                    if (elementNode.Children.Count > 0)
                        ReplaceExtractedElementsRecursive(elementNode.Children.ToArray(), cachedTestDesc, eNode);
                }
            }
        }

        /// <summary>
        /// Climbs from the leaf's parent and returns the first ancestor of the given kind, or the
        /// topmost ancestor if none matches. For Window &gt; Frame &gt; Button, searching from
        /// Button for Frame returns Frame, and searching for Popup returns Window.
        /// </summary>
        private ElementNode LocateElementNodeParentOfType(ElementNode leaf, int kind)
        {
            if (leaf == null)
                return null;

            while (leaf.Parent != null)
            {
                leaf = leaf.Parent;
                if (leaf.NodeData.Kind == kind)
                    break;
            }
            return leaf;
        }

        /// <summary>
        /// Only Silverlight descriptors are tried; the application node found in the branch must
        /// match the test node's find expression, checked in that direction only.
        /// </summary>
        private ElementDescriptor MatchSilverlightAppElementDescriptor(List<ElementDescriptor> cachedTestDesc, ElementNode elementNode)
        {
            return cachedTestDesc.FirstOrDefault((d) =>
            {
                if(d.TechnologyType != TechnologyType.Silverlight)
                    return false;

                var eNode = LocateSilverlightAppNode(d.GetBranch());
                if(eNode == null)
                    return false;

                return eNode.AssociatedDescriptor.FindExpressionInfo.Match(elementNode.AssociatedDescriptor.FindExpressionInfo);
            });
        }

        /// <summary>
        /// Checks the given nodes first and then searches each node's subtree in turn, returning
        /// the first application node found or null if there is none.
        /// </summary>
        private ElementNode LocateSilverlightAppNode(params ElementNode[] nodes)
        {
            ElementNode node = nodes.FirstOrDefault((n) => n.NodeData.Kind == (int)ElementDescriptorKind.Application);
            if (node != null)
                return node;

            if (nodes.Count() > 0)
            {
                foreach (var n in nodes)
                {
                    node = LocateSilverlightAppNode(n.Children.ToArray());
                    if (node != null)
                        break;
                }
            }
            return node;
        }

        /// <summary>
        /// Copies the tree node's data onto the test node; does nothing if either node is null.
        /// </summary>
        private void UpdateContainerNodeFromNode(ElementNode testNode, ElementNode extractedNode)
        {
            if (testNode == null || extractedNode == null)
                return;

            extractedNode.NodeData.CopyTo(testNode.NodeData);
        }

        /// <summary>
        /// Acts only when the nodes are equal: the test node takes the tree node's name, and an
        /// application node also passes that name as container to itself and its direct children,
        /// but not to deeper descendants.
        /// </summary>
        private void UpdateTestNodeFromExtractedNode(ElementNode testNode, ElementNode extractedNode)
        {
            if (testNode == null || extractedNode == null)
                return;

            if (testNode.Equals(extractedNode))
            {
                //The node names need not match. The container may have been renamed due to a conflict. Let's give the match preferance.
                testNode.Name = extractedNode.Name;

                if (testNode.NodeData.Kind == (int)ElementDescriptorKind.Application)
                {
                    testNode.Container = extractedNode.Name;
                    foreach (ElementNode childNode in testNode.Children)
                    {
                        childNode.Container = extractedNode.Name;
                        FindExpressionElement findExpressionElement = childNode.NodeData as FindExpressionElement;
                        if (findExpressionElement != null)
                        {
                            findExpressionElement.ContainerName = extractedNode.Name;
                        }
                    }
                }
            }
        }
    }
}
