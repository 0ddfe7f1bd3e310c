/*
 * Builds, on a background thread, a lookup from each element's unique hash code to its
 * TranslatorMatch across a root automation host and its child hosts. Start launches the thread,
 * which runs Match whenever the cache is not paused and then idles until RequestMatch or
 * ForceMatch sets the pending flag or about five seconds pass. Each pass reuses the per-host
 * dictionaries whose host state key is unchanged and builds new ones in two stages: parallel
 * per-group matching on the thread pool, then inheriting container matches downward. It then drops
 * dictionaries for host states no longer present and merges the rest into _allMatches. Lookup and
 * Contains read under the instance lock that Match holds while building and pruning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Summary description for TranslatorsCache.
    /// </summary>
    internal class TranslatorsCache
    {
        /// <summary>
        /// The idle wait is TRANSLATOR_THREAD_CHECKLOOKCOUNT sleeps of this length: 20 × 250 ms,
        /// about 5 seconds between unrequested passes.
        /// </summary>
        const int TRANSLATOR_THREAD_SLEEP_TIME = 250;
        const int IDLE_TRANSLATOR_REFRESH = 5000;
        const int TRANSLATOR_THREAD_CHECKLOOKCOUNT = 20;

        /// <summary>
        /// Set while Match runs. A second call that sees it set only marks a pending request.
        /// </summary>
        private volatile bool _isMatching;

        private TranslationManager _translationManager;

        /// <summary>
        /// One match dictionary per host state, keyed by the host's StateHashCode, so an unchanged
        /// host reuses its dictionary without rematching.
        /// </summary>
        private Dictionary<string, Dictionary<int, TranslatorMatch>> _tempCache;
        /// <summary>
        /// Maps a host's UniqueId to the same dictionary held in _tempCache. It is rebuilt on each
        /// pass and lets QuickParentMatch follow an element into its host parent's matches.
        /// </summary>
        private Dictionary<string, Dictionary<int, TranslatorMatch>> _perHostCaches = new Dictionary<string, Dictionary<int, TranslatorMatch>>();

        private Thread _translatorMatchThread;
        private volatile bool _enabled;
        /// <summary>
        /// Set by RequestMatch or by a busy Match. It ends the thread's idle wait early and is
        /// cleared once the wait finishes.
        /// </summary>
        private volatile bool _pendingBuildRequest;

        private volatile bool _paused;

        private List<Type> _groupsToExclude;

        private IAutomationHost _rootHost;

        /// <summary>
        /// Host state keys seen in the current pass; any _tempCache entry not listed here is
        /// removed after the build.
        /// </summary>
        private List<string> _hostMatchVersions;
        private Dictionary<int, TranslatorMatch> _allMatches;
        /// <summary>
        /// Built during Match and then assigned to _allMatches in one reference swap, so readers of
        /// _allMatches get either the previous or the new complete dictionary.
        /// </summary>
        private Dictionary<int, TranslatorMatch> _newAllMatches;

        public TranslatorsCache(TranslationManager translationManager, List<Type> groupsToExclude)
        {
            _groupsToExclude = groupsToExclude;

            _hostMatchVersions = new List<string>();

            _translationManager = translationManager;

            _tempCache = new Dictionary<string, Dictionary<int, TranslatorMatch>>();
            _allMatches = new Dictionary<int, TranslatorMatch>();
        }

        public void Start(IAutomationHost host, bool startPaused)
        {
            _rootHost = host;

            _paused = startPaused;
            // The thread is background so it does not keep the process alive, and _enabled is set
            // before Start so the loop runs at least once.
            _translatorMatchThread = new Thread(TranslatorThread);
            _translatorMatchThread.Name = "TranslatorsMatchThread";
            _translatorMatchThread.IsBackground = true;
            _enabled = true;
            _translatorMatchThread.Start();
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Resume()
        {
            _paused = false;
        }

        /// <summary>
        /// Requires Start to have been called, since the thread field is used directly. The thread
        /// gets one sleep period (250 ms) to notice _enabled and exit; otherwise it is aborted, and
        /// the abort is caught and traced inside TranslatorThread.
        /// </summary>
        public void Shutdown()
        {
            _enabled = false;
            _translatorMatchThread.Join(TRANSLATOR_THREAD_SLEEP_TIME);
            if(_translatorMatchThread.IsAlive)
            {
                _translatorMatchThread.Abort();
            }
        }

        /// <summary>
        /// Requests a match. If not currently matching, nothing
        /// is done, however the build request is marked so the next
        /// time the translator thread queries the match system will be re-run.
        /// </summary>
        public void RequestMatch()
        {
            _pendingBuildRequest = true;
        }

        public void ForceMatch()
        {
            lock(this)
            {
                // Clearing every host-state dictionary makes the next pass rebuild all hosts from
                // scratch instead of reusing unchanged ones.
                _tempCache.Clear();
            }
            RequestMatch();
        }

        #region Public Lookup Methods

        /// <summary>
        /// Checks if the given key exists in the translator cache.
        /// Performance = Excellent
        /// </summary>
        public bool Contains(int key)
        {
            // The lookup runs under the instance lock, which the matching thread holds while it
            // adds or removes host versions, so enumeration here cannot break.
            lock(this)
            {
                // Scans each cached host-state dictionary in turn, so the cost grows with the
                // number of host states held.
                return _tempCache.Any(c => c.Value.ContainsKey(key));
            }
        }

        /// <summary>
        /// Looks up a translator match value given a parsed element's unique hash key.
        /// Performance = Excellent
        /// </summary>
        public TranslatorMatch Lookup(int key)
        {
            lock(this)
            {
                // When the key is in more than one host-state dictionary, whichever the
                // enumeration meets first is returned.
                var tempCache = _tempCache.FirstOrDefault(d => d.Value.ContainsKey(key)).Value;
                if(tempCache != null)
                {
                    return tempCache[key];
                }

                return null;
            }
        }

        /// <summary>
        /// Returns all matches of a technology.
        /// </summary>
        public Dictionary<int, TranslatorMatch> GetAllMatchesForTechnology(TechnologyType tech)
        {
            // Returns the merged dictionary from the last completed pass, which is empty until the
            // first pass finishes.
            return _allMatches;
        }

        /// <summary>
        /// 
        /// Performance = Excellent
        /// </summary>
        public bool IsMatching
        {
            get { return _isMatching; }
        }

        /// <summary>
        /// 
        /// Performance = Excellent
        /// </summary>
        public bool IsPaused
        {
            get { return _paused; }
        }
        #endregion

        #region Private Cache Methods
        private void Match()
        {
            if(_paused)
            {
                return;
            }

            // Might be called when not matching from editor
            // pump actions.
            if(!_isMatching)
            {
                _isMatching = true;

                // UpdateCache refills _hostMatchVersions during the build; the pruning step below
                // relies on it.
                _hostMatchVersions.Clear();
                _newAllMatches = new Dictionary<int, TranslatorMatch>();

                // The lock is held for the whole build, so Lookup and Contains block until it
                // finishes.
                lock(this)
                {
                    try
                    {
                        BuildTranslatorMatchLookup(_rootHost);
                    }
                    catch(Exception e)
                    {
                        TraceInfo.Error.ReportException(e, "Exception in TranslatorsCache.Match().");
                    }
                }

                // Remove dirty stuff
                lock(this)
                foreach (var hostVersion in _tempCache.Keys.ToArray())
                {
                    if(! _hostMatchVersions.Contains(hostVersion))
                    {
                        _tempCache.Remove(hostVersion);
                    }
                    else
                    {
                        // Combine all matches
                        Dictionary<int, TranslatorMatch> matches = _tempCache[hostVersion];
                        foreach(int match in matches.Keys)
                        {
                            // The same element key in two host-state dictionaries is traced as a
                            // warning, and the later dictionary's match overwrites the earlier
                            // one.
                            if(_newAllMatches.ContainsKey(match))
                            {
                                TraceInfo.Uncategorized.WriteLine("WARNING: Duplicate key detected during translator matching");
                                _newAllMatches[match] = matches[match];
                            }
                            else
                            {
                                _newAllMatches.Add(match, matches[match]);
                            }
                        }
                    }
                }

                _allMatches = _newAllMatches;
                _isMatching = false;
            }
            else
            {
                // A pass is already running, so the request is recorded and the thread runs again
                // soon after instead of waiting the full idle time.
                _pendingBuildRequest = true;
            }
        }

        private void BuildTranslatorMatchLookup(IAutomationHost host)
        {
            try
            {
                if(_paused)
                {
                    return;
                }

                // Check for host state
                var hosts = CollectHostsToCache(host);
                // Hosts come in pre-order, root first. The root clears _perHostCaches, and each
                // host is registered there before its child hosts are built, so QuickParentMatch
                // in a child host can reach the enclosing host's matches.
                foreach (IAutomationHost h in hosts)
                {
                    UpdateCache(h);
                }
            }
            catch(Exception e)
            {
                TraceInfo.Error.ReportException(e, "Exception building translator match lookup in TranslatorsCache.");
            }
        }

        private IList<IAutomationHost> CollectHostsToCache(IAutomationHost rootHost)
        {
            List<IAutomationHost> automationHosts = new List<IAutomationHost>();

            // The host state is refreshed before it is listed, so the StateHashCode read later in
            // UpdateCache reflects the current state.
            rootHost.EnsureStateIsCurrent();
            automationHosts.Add(rootHost);

            var childHosts = rootHost.GetChildHosts();
            foreach(var host in childHosts)
            {
                automationHosts.AddRange(CollectHostsToCache(host));
            }

            // Called after all child hosts below this one have been collected.
            rootHost.UpdateInterHostLinks();

            return automationHosts;
        }

        private void UpdateCache(IAutomationHost host)
        {
            // Root hosts wipes out all data
            if(host == _rootHost)
            {
                // Only the root clears the map, which removes hosts that no longer exist while
                // keeping those added later in this pass.
                _perHostCaches.Clear();
            }

            string lookupKey = host.StateHashCode;
            _hostMatchVersions.Add(lookupKey);
            if(!_tempCache.ContainsKey(lookupKey))
            {
                TraceInfo.Uncategorized.WriteLine(string.Format("Building Translator Cache for '{0}'.", host.FriendlyName));
                Stopwatch sw = new Stopwatch();
                sw.Start();
                ITargetElement root = host.GetHostRoot();
                // A host with no root element gets no dictionary, though its state key is still
                // recorded in _hostMatchVersions.
                if(root != null)
                {
                    _tempCache.Add(lookupKey, UpdateCacheStageI(root));
                    UpdateCacheStageII(root, _tempCache[lookupKey]);
                }

                sw.Stop();
                TraceInfo.Uncategorized.WriteLine(string.Format("Caching took '{0}' msec.", sw.ElapsedMilliseconds));
            }
            else
            {
                TraceInfo.Uncategorized.WriteLine(string.Format("Cache State is current for '{0}'. Skipping...", host.FriendlyName));
            }

            if(_tempCache.ContainsKey(lookupKey))
            {
                if (_perHostCaches.ContainsKey(host.UniqueId))
                {
                    TraceInfo.Uncategorized.WriteLine("WARNING: Duplicate host cache key detected");
                    _perHostCaches[host.UniqueId] = _tempCache[lookupKey];
                }
                else
                {
                    _perHostCaches.Add(host.UniqueId, _tempCache[lookupKey]);
                }
            }
        }

        private Dictionary<int, TranslatorMatch> UpdateCacheStageI(ITargetElement element)
        {
            List<MatchUnitOfWork> unitsOfWork = new List<MatchUnitOfWork>();

            // Groups are keyed by order. Enabled groups within one order run in parallel, and each
            // order finishes before the next one starts.
            var groups = GetGroupsForMatching(element.TechnologyType);

            foreach (var orderKey in groups.Keys)
            {
                var group = groups[orderKey];

                // Group of Orders are executed in parallel
                var events = new List<ManualResetEvent>();
                foreach (var g in group)
                {
                    if (g.Enabled == true)
                    {
                        var uow = new MatchUnitOfWork(element, g);
                        unitsOfWork.Add(uow);
                        events.Add(uow.Event);

                        // Each unit walks the whole tree for one group into its own dictionary, so
                        // the worker threads share no output.
                        ThreadPool.QueueUserWorkItem(uow.DoWork);
                    }
                }

                // Wait all operations
                WaitHandle.WaitAll(events.ToArray());
            }

            // Create single master list of matches
            var matches = new Dictionary<int, TranslatorMatch>();
            // For an element matched by several units, the match from the earliest unit in
            // unitsOfWork is kept and later ones are ignored.
            foreach (var uow in unitsOfWork)
            {
                if (uow.Matches.Count > 0)
                {
                    foreach (var m in uow.Matches.Keys)
                    {
                        if (!matches.ContainsKey(m))
                        {
                            matches.Add(m, uow.Matches[m]);
                        }
                    }
                }
            }

            return matches;

        }

        /// <summary>
        /// Performs a Stage II cache which quickly patches up findings
        /// for lowlying empty divs to their container
        /// </summary>
        /// <param name="element">The root element being shown in the editor.</param>
        private void UpdateCacheStageII(ITargetElement element, Dictionary<int, TranslatorMatch> matches)
        {
            if (element == null)
            {
                return;
            }

            // Walk children
            var children = element.GetChildren();
            foreach (var child in children)
            {
                // Ignore elements who can never be identified
                ParsedElementType type = child.ParsedElement.ParsingType;
                // The continue also skips recursion, so the whole subtree under a Directive or
                // DataOnly child is left untouched.
                if (type == ParsedElementType.Directive ||
                    type == ParsedElementType.DataOnly)
                {
                    continue;
                }

                // The parent is processed before its children, so a match just inherited here is
                // visible to the children. A chain of unmatched elements therefore all inherit
                // from the nearest container ancestor.
                QuickParentMatch(child, matches);

                if (child.GetChildren().Length > 0)
                {
                    UpdateCacheStageII(child, matches);
                }
            }
        }

        /// <summary>
        /// Based on the tech type, assembles translator groups ordered.
        /// </summary>
        private Dictionary<int, List<TranslatorGroup>> GetGroupsForMatching(TechnologyType tech)
        {
            Dictionary<int, List<TranslatorGroup>> allGroups = _translationManager.GetOrderedGroupsForTechnology(tech);
            Dictionary<int, List<TranslatorGroup>> groups = new Dictionary<int, List<TranslatorGroup>>();

            foreach (int order in allGroups.Keys)
            {
                foreach (var item in allGroups[order])
                {
                    // Excluded group types and disabled groups are filtered out, and an order with
                    // no remaining group gets no entry at all.
                    if (!_groupsToExclude.Contains(item.GetType()) && item.Enabled)
                    {
                        if (!groups.ContainsKey(order))
                        {
                            groups.Add(order, new List<TranslatorGroup>());
                        }

                        groups[order].Add(item);
                    }

                }
            }
            return groups;
        }

        private void QuickParentMatch(ITargetElement element, Dictionary<int, TranslatorMatch> matches)
        {
            // An element that already has a match keeps it and is never overridden by a container
            // ancestor.
            if (matches.ContainsKey(element.GetUniqueHashCode()))
            {
                return;
            }


            ITargetElement parent = element.GetParent();
            var subCache = matches;
            // Walks the ancestors. The first matched ancestor whose translator identifies as a
            // container gives its match, cloned, to this element; matched non-container ancestors
            // are passed over. For example, if the parent matched a non-container and the
            // grandparent a container, the element receives the grandparent's match.
            while (parent != null)
            {
                if (subCache.ContainsKey(parent.GetUniqueHashCode()))
                {
                    TranslatorMatch parentMatch = subCache[parent.GetUniqueHashCode()];
                    if (parentMatch.Translator.IdentifyAsContainer)
                    {
                        var match = parentMatch.Clone(element);

                        // Didn't already have one
                        matches.Add(element.GetUniqueHashCode(), match);
                        break;
                    }
                }

                // Determine if we should search in the host
                ITargetElement hostParent = parent.GetParent();
                // At the top of the current host, the walk continues at the host parent, looking
                // up matches in that host's registered dictionary. If that host has none, the walk
                // stops.
                if (hostParent == null)
                {
                    hostParent = parent.GetHostParent();
                    if (hostParent != null)
                    {
                        if (_perHostCaches.ContainsKey(hostParent.Host.UniqueId))
                        {
                            subCache = _perHostCaches[hostParent.Host.UniqueId];
                        }
                        else
                        {
                            hostParent = null;
                        }
                    }
                }

                parent = hostParent;
            }
        }
        #endregion


        #region Translator Matching Thread

        private void TranslatorThread()
        {
            try
            {
                while (_enabled)
                {
                    // Idle Loop
                    int refreshCheck = 0;

                    // Skipped while paused, so a paused cache keeps its last results and only
                    // idles.
                    if (!_paused && !_isMatching)
                    {
                        Match();               
                    }

                    // Loop until build request or idle count.
                    while (_enabled && refreshCheck < TRANSLATOR_THREAD_CHECKLOOKCOUNT && !_pendingBuildRequest)
                    {
                        Thread.Sleep(TRANSLATOR_THREAD_SLEEP_TIME);

                        // Force thread yield so main threads have a chance to grab mutex
                        Thread.Sleep(0);

                        refreshCheck++;
                    };

                    // A request raised while Match was running has already ended the wait at once.
                    // Clearing the flag here lets the next loop run the follow-up pass.
                    _pendingBuildRequest = false;
                }
            }
            catch(ThreadAbortException e)
            {
                TraceInfo.Error.ReportException(e, "TranslatorThread abort exception.");
            }
            catch(Exception e)
            {
                TraceInfo.Error.ReportException(e, "Exception in TranslatorThread.");
            }
        }
        #endregion
    }

    /// <summary>
    /// Unit of work for matching an element to a translator group. These are marked
    /// as threadsafe, and the TranslatorsCache performs concurrent execution of this stage.
    /// The GetOrder() method specifies which stage of the match is to be performed. This stage is the
    /// operation where a match is matched with no adjustments or tests for duplicate matches.
    /// This allows for thoroughly threadable operations in cache update Stage I (the first crunching foreach element 
    /// and translator to match "are you valid")
    /// </summary>
    internal class MatchUnitOfWork
    {
        private ITargetElement _element;
        private TranslatorGroup _group;
        private ManualResetEvent _resetEvent;

        private Dictionary<int, TranslatorMatch> _matches;

        public MatchUnitOfWork(ITargetElement element, TranslatorGroup group)
        {
            _resetEvent = new ManualResetEvent(false);
            _element = element;
            _group = group;
            _matches = new Dictionary<int, TranslatorMatch>();
        }

        public void DoWork(object context)
        {
            try
            {
                PerformMatchingOnTree(_element);
            }
            catch(Exception e)
            {
                TraceInfo.Error.ReportException(e, "Exception in MatchUnitOfWork.DoWork().");
            }
            finally
            {
                // Done, signal event
                _resetEvent.Set();
            }
        }

        #region Private Helpers

        private void PerformMatchingOnTree(ITargetElement element)
        {
            if(_element == null)
            {
                return;
            }

            // Walk children
            var children = element.GetChildren();
            // Only descendants are matched; the element passed to the constructor is never tested
            // itself. Directive and DataOnly children are skipped together with their subtrees.
            foreach (var child in children)
            {
                // Ignore elements who can never be identified
                ParsedElementType type = child.ParsedElement.ParsingType;
                if (type == ParsedElementType.Directive ||
                    type == ParsedElementType.DataOnly)
                {
                    continue;
                }

                // Check if this group of translators match
                IControlLocator match = _group.MatchTranslator(child, TranslatorSupportTypes.Highlight, true);
                if (match != null)
                {
                    int hashCode = child.GetUniqueHashCode();
                    if (!_matches.ContainsKey(hashCode))
                    {
                        _matches.Add(hashCode, new TranslatorMatch(match, child, child, _group));
                    }
                }

                if (child.GetChildren().Length > 0)
                {
                    PerformMatchingOnTree(child);
                }
            }
        }
        #endregion

        /// <summary>
        /// Handle that is signaled when work is completed
        /// </summary>
        public ManualResetEvent Event
        {
            get { return _resetEvent; }
        }

        /// <summary>
        /// Filled by the worker thread; it is read only after Event has been signalled.
        /// </summary>
        public Dictionary<int, TranslatorMatch> Matches
        {
            get { return _matches; }
        }
    }
}
