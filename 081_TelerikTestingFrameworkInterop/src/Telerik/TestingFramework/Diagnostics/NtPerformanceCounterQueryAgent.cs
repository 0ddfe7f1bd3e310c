/*
 * Owns one PDH query handle and the set of `NtPerformanceCounter` objects registered on it.
 * Callers create the agent, add counters through `Counters`, call `Update` to sample every counter
 * in one collection, then read each counter's value properties. A counter belongs to at most one
 * agent: adding it here first removes it from any other agent, which detaches its old handle.
 * Disposal detaches every counter before closing the query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Diagnostics
{
    [DebuggerDisplay("{_counters.Count} counter(s) active")]
    public class NtPerformanceCounterQueryAgent : FinalizedDisposableObject
    {
        #region "Instantiation"

        /// <summary>
        /// Passes null for data source and machine, so the objects listed are those of the local
        /// live system, at wizard detail level.
        /// </summary>
        public static IEnumerable<string> EnumLocalObjects()
        {
            return PDH.PdhEnumObjects(null, null, PerformanceCounterDetailLevel.PERF_DETAIL_WIZARD, true);
        }
        /// <summary>
        /// The PDH wrapper takes the counters array before the instances array, the reverse of this
        /// method's out parameters.
        /// </summary>
        public static void EnumLocalObjectInstancesAndCounters(string strObjectName, out string[] instances, out string[] counters)
        {
            PDH.PdhEnumObjectItems(null, null, strObjectName, out counters, out instances, PerformanceCounterDetailLevel.PERF_DETAIL_WIZARD);
        }

        protected readonly NtPerformanceCounterCollection _counters;
        protected PDH_HQUERY _hQuery;

        public NtPerformanceCounterCollection Counters => _counters;

        /// <summary>
        /// Opens the query with zero user data. The collection is built after the handle exists,
        /// because `Add` registers counters on `_hQuery`.
        /// </summary>
        public NtPerformanceCounterQueryAgent()
        {
            PDH.PdhOpenQuery(null, new UINT_PTR(), out _hQuery).TryThrowPdhException();
            _counters = new NtPerformanceCounterCollection(this);
        }
        /// <summary>
        /// Runs the same way for disposal and finalization. Counters are detached first because
        /// their handles belong to this query; then the query is closed and its handle nulled, so a
        /// second call skips the close.
        /// </summary>
        protected override void Dispose(bool bFinalizer)
        {
            Counters?.Clear();
            if (!_hQuery.IsNull)
            {
                PDH.PdhCloseQuery(_hQuery).TryThrowPdhException();
                _hQuery = PDH_HQUERY.NULL;
            }
        }

        #endregion

        /// <summary>
        /// n.b. when retrieving formatted counter values, it is possible to get multiple tick count diffs in one collection!
        /// </summary>
        public void Update()
        {
            // Skips the PDH call when there is nothing to sample or the query is already closed.
            // One call refreshes the data of every added counter at once.
            if (_counters.Count > 0 && !_hQuery.IsNull)
            {
                PDH.PdhCollectQueryData(_hQuery).TryThrowPdhException("PdhCollectQueryData(hQuery = {0}) failed.", _hQuery);
            }
        }

        #region "Public types"

        /// <summary>
        /// Holds the agent's counters in a `HashSet`, so membership is by object reference unless
        /// `NtPerformanceCounter` overrides equality. Every removal path detaches the counter as
        /// well as dropping it.
        /// </summary>
        public class NtPerformanceCounterCollection
        {
            readonly HashSet<NtPerformanceCounter> _counters = new HashSet<NtPerformanceCounter>();
            NtPerformanceCounterQueryAgent _agent;
            public NtPerformanceCounterCollection(NtPerformanceCounterQueryAgent agent)
            {
                if (agent == null)
                    throw new ArgumentNullException(nameof(agent));

                _agent = agent;
            }
            public void Add(NtPerformanceCounter counter, bool useInvariantCultureName = false)
            {
                try
                {
                    // Moving a counter between agents: if it belongs to agent A and is added to B,
                    // `_agent` is neither null nor B, so A's collection removes and detaches it
                    // before B registers it.
                    if (!counter._agent.In(null, this._agent))
                        counter._agent._counters.Remove(counter);

                    PDH_STATUS status;
                    if (!useInvariantCultureName)
                    {
                        status = PDH.PdhAddCounter(_agent._hQuery, counter._strInputCounterPath, new UINT_PTR(), out counter._hCounter);
                    }
                    else
                    {
                        // The English variant registers the path by its English names, so the same
                        // path works whatever the system display language is.
                        status = PDH.PdhAddEnglishCounter(_agent._hQuery, counter._strInputCounterPath, new UINT_PTR(), out counter._hCounter);
                    }
                    status.TryThrowPdhException("PdhAddCounter(hQuery = {0}) failed.", _agent._hQuery);
                    _counters.Add(counter);
                    // The owner is recorded only after PDH accepted the counter and it joined the
                    // set.
                    counter._agent = _agent;
                }
                catch
                {
                    // Any failure, including a failing PDH status, leaves the counter detached
                    // with no handle and no agent, then the exception is rethrown.
                    counter.Detach();
                    throw;
                }
            }

            public bool Remove(NtPerformanceCounter item)
            {
                // Detaches only counters that were actually in this set; a counter from another
                // agent is left untouched and the method returns false.
                bool fResult = _counters.Remove(item);
                if (fResult)
                {
                    item.Detach();
                }
                return fResult;
            }

            public int Count
            {
                get { return _counters.Count; }
            }

            public bool Contains(NtPerformanceCounter item)
            {
                return _counters.Contains(item);
            }

            public void Clear()
            {
                // Every counter releases its PDH handle before the set is emptied.
                foreach (var counter in _counters)
                {
                    counter.Detach();
                }
                _counters.Clear();
            }

            public IEnumerator<NtPerformanceCounter> GetEnumerator()
            {
                return _counters.GetEnumerator();
            }
        }

        #endregion
    } // class: NtPerformanceCounterQueryAgent
} // namespace
