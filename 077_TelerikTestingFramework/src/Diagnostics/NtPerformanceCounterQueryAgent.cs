/*
 * Owns one PDH query handle and the counters added to it. Update collects one sample for all of
 * them at once, and counter value reads then see that sample. Counters join through the nested
 * collection, which adds them to the query, stores the returned handle in the counter and points
 * its _agent back at this agent; removing or clearing detaches them. Disposal clears the
 * collection before closing the query. Static helpers list local performance objects and the
 * instances and counters of one object.
 */
namespace Telerik.TestingFramework.Diagnostics
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Telerik.TestingFramework.Interop.Win32;
    using Telerik.TestingFramework.Extensions;

    [DebuggerDisplay("{_counters.Count} counter(s) active")]
    public class NtPerformanceCounterQueryAgent : FinalizedDisposableObject
    {
        /// <summary>
        /// Created only after PdhOpenQuery succeeds, so it is null if the constructor throws;
        /// Dispose copes with this through Counters?.
        /// </summary>
        protected readonly NtPerformanceCounterCollection _counters;
        protected PDH_HQUERY _hQuery;

        public static IEnumerable<string> EnumLocalObjects()
        {
            return PDH.PdhEnumObjects(null, null, PerformanceCounterDetailLevel.PERF_DETAIL_WIZARD, true);
        }

        public static void EnumLocalObjectInstancesAndCounters(string strObjectName, out string[] instances, out string[] counters)
        {
            // In this call counters are passed before instances, the reverse order of this
            // method's own out parameters.
            PDH.PdhEnumObjectItems(null, null, strObjectName, out counters, out instances, PerformanceCounterDetailLevel.PERF_DETAIL_WIZARD);
        }

        public NtPerformanceCounterCollection Counters
        {
            get { return _counters; }
        }

        public NtPerformanceCounterQueryAgent()
        {
            PDH_STATUS s = PDH.PdhOpenQuery(null, 0, out _hQuery);
            s.TryThrowPdhException();
            _counters = new NtPerformanceCounterCollection(this);
        }

        protected override void Dispose(bool bFinalizer)
        {
            // Detaches every counter while the query handle is still open, resetting each
            // counter's handle and _agent before the query closes.
            Counters?.Clear();

            if (!_hQuery.IsNull)
            {
                PDH_STATUS s = PDH.PdhCloseQuery(_hQuery);
                s.TryThrowPdhException();
                // Set to NULL so that a repeated Dispose skips the close.
                _hQuery = PDH_HQUERY.NULL;
            }
        }

        public void Update()
        {
            // Does nothing when there are no counters or after the query is closed.
            if (_counters.Count > 0 && !_hQuery.IsNull)
            {
                PDH_STATUS s = PDH.PdhCollectQueryData(_hQuery);
                s.TryThrowPdhException("PdhCollectQueryData(hQuery = {0}) failed.", _hQuery);
            }
        }

        public class NtPerformanceCounterCollection
        {
            NtPerformanceCounterQueryAgent _agent;
            readonly HashSet<NtPerformanceCounter> _counters = new HashSet<NtPerformanceCounter>();

            public NtPerformanceCounterCollection(NtPerformanceCounterQueryAgent agent)
            {
                if (agent == null)
                {
                    throw new ArgumentNullException("agent");
                }
                _agent = agent;
            }

            public void Add(NtPerformanceCounter counter, bool useInvariantCultureName = false)
            {
                try
                {
                    if (!counter._agent.In(null, _agent))
                    {
                        // Remove on the previous owner's collection detaches the counter and
                        // releases its old handle before a new one is requested below.
                        counter._agent._counters.Remove(counter);
                    }

                    PDH_STATUS status;
                    if (!useInvariantCultureName)
                    {
                        status = PDH.PdhAddCounter(_agent._hQuery, counter._strInputCounterPath, 0, out counter._hCounter);
                    }
                    else
                    {
                        // The English variant takes paths written with English object and counter
                        // names, whatever the system language.
                        status = PDH.PdhAddEnglishCounter(_agent._hQuery, counter._strInputCounterPath, 0, out counter._hCounter);
                    }
                    status.TryThrowPdhException("PdhAddCounter(hQuery = {0}) failed.", _agent._hQuery);

                    // The counter is recorded only after PDH succeeds. The set is a HashSet, so
                    // adding the same counter twice keeps one entry.
                    _counters.Add(counter);
                    counter._agent = _agent;
                }
                catch
                {
                    // Any failure detaches the counter, leaving it with no handle and no agent,
                    // and then rethrows.
                    counter.Detach();
                    throw;
                }
            }

            public bool Remove(NtPerformanceCounter item)
            {
                bool removed = _counters.Remove(item);
                if (removed)
                {
                    // Only counters found in this set are detached; an unknown item returns false
                    // and is left untouched.
                    item.Detach();
                }
                return removed;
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
                // Each counter is detached before the set is emptied; if one Detach throws, the
                // set keeps all its entries.
                foreach (NtPerformanceCounter counter in _counters) counter.Detach();
                _counters.Clear();
            }

            public IEnumerator<NtPerformanceCounter> GetEnumerator()
            {
                return _counters.GetEnumerator();
            }
        }
    }
}
