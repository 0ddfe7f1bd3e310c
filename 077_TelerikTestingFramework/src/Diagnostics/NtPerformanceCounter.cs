/*
 * Wraps one Windows Performance Data Helper (PDH) counter path and, once a query agent has added
 * it, the PDH counter handle used to read values. The constructor only validates the path; the
 * owning agent's collection fills _hCounter and _agent, and Detach releases both. Object, instance
 * and counter names, scale and description are fetched lazily through PdhGetCounterInfo and cached
 * until the scale factor changes or the counter is detached. The value readers format the current
 * sample as double, 32-bit or 64-bit without scaling.
 */
namespace Telerik.TestingFramework.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Telerik.TestingFramework.Interop.Win32;

    [DebuggerDisplay("{NormalizedFullCounterPath}")]
    public class NtPerformanceCounter
    {
        /// <summary>
        /// Owning query agent. It is null while the counter belongs to no query and is reset by
        /// Detach.
        /// </summary>
        internal NtPerformanceCounterQueryAgent _agent;
        /// <summary>
        /// The path exactly as the caller gave it; it is used when adding to a query and by
        /// ToString.
        /// </summary>
        internal string _strInputCounterPath;
        /// <summary>
        /// Canonical path built lazily from the counter info and cleared by InvalidateInfo.
        /// </summary>
        internal string _strNormalizedFullCounterPath;
        /// <summary>
        /// PDH handle written by the agent's collection through an out parameter; it is NULL when
        /// the counter is detached.
        /// </summary>
        internal PDH_HCOUNTER _hCounter;

        /// <summary>
        /// Runs lazily as an iterator, so PDH expands the wildcard only when enumeration starts.
        /// The constructor validates each expanded path again.
        /// </summary>
        public static IEnumerable<NtPerformanceCounter> ExpandWildCardPath(string strWildCardPath)
        {
            foreach (string strPath in PDH.PdhExpandWildCardPath(null, strWildCardPath, 0))
            {
                yield return new NtPerformanceCounter(strPath);
            }
        }

        public NtPerformanceCounter(string strInputCounterPath)
        {
            _strInputCounterPath = strInputCounterPath;
            // Any literal '*' is rejected; for example "\Processor(*)\% Processor Time" throws
            // here and must go through ExpandWildCardPath.
            if (_strInputCounterPath.Contains("*"))
            {
                throw new Exception("NtPerfCounter by design only applies to a single performance counter. For wildcard support, use the static function ExpandWildCardPath.");
            }
            // This only checks the path. No handle exists until the counter is added to an agent's
            // collection.
            PDH_STATUS s = PDH.PdhValidatePath(strInputCounterPath);
            s.TryThrowPdhException();
        }

        /// <summary>
        /// Builds the path from its three parts, then runs the same wildcard and validation checks.
        /// </summary>
        public NtPerformanceCounter(string strObjectName, string strInstanceName, string strCounterName)
            : this(PDH.PdhMakeCounterPath(strObjectName, strInstanceName, strCounterName))
        { }

        public override string ToString()
        {
            return _strInputCounterPath;
        }

        public NtPerformanceCounterQueryAgent Agent
        {
            get { return _agent; }
        }

        public void Detach()
        {
            // The cache is dropped first so it is never served for a handle that is about to be
            // released.
            _counterInfo = null;
            if (!_hCounter.IsNull)
            {
                PDH_STATUS s = PDH.PdhRemoveCounter(_hCounter);
                // If removal throws, the resets below are skipped, so _hCounter and _agent keep
                // their values.
                s.TryThrowPdhException("PdhRemoveCounter(\"{0}\") failed on handle {1}.", _strInputCounterPath, _hCounter);
                _hCounter = PDH_HCOUNTER.NULL;
            }
            _agent = null;
        }

        /// <summary>
        /// Filled on the first metadata read; null means not loaded since the last invalidation.
        /// </summary>
        private PDH_COUNTER_INFO.Managed _counterInfo;
        private void ReloadInfo()
        {
            if (_counterInfo == null)
            {
                // The true argument also asks PDH for the explain text, which Description returns.
                PDH.PdhGetCounterInfo(_hCounter, true, out _counterInfo);
            }
        }

        private void InvalidateInfo()
        {
            _counterInfo = null;
            // The normalized path is cleared too, so it is rebuilt from fresh info.
            _strNormalizedFullCounterPath = null;
        }

        public string InputCounterPath
        {
            get
            {
                return _strInputCounterPath;
            }
        }

        public string NormalizedFullCounterPath
        {
            get
            {
                // Built once from the info's path elements, so it needs a handle from an agent.
                if (_strNormalizedFullCounterPath == null)
                {
                    ReloadInfo();
                    _strNormalizedFullCounterPath = PDH.PdhMakeCounterPath(ref _counterInfo.CounterPath, 0);
                }
                return _strNormalizedFullCounterPath;
            }
        }


        public int ScaleFactor
        {
            get
            {
                ReloadInfo();
                return _counterInfo.lScale;
            }
            set
            {
                // InvalidateInfo runs only after a successful set, so a failed call keeps the old
                // cache.
                PDH_STATUS s = PDH.PdhSetCounterScaleFactor(_hCounter, value);
                s.TryThrowPdhException();
                InvalidateInfo();
            }
        }


        public string ObjectName
        {
            get
            {
                ReloadInfo();
                return _counterInfo.CounterPath.szObjectName;
            }
        }

        public string InstanceName
        {
            get
            {
                ReloadInfo();
                return _counterInfo.CounterPath.szInstanceName;
            }
        }

        public string CounterName
        {
            get
            {
                ReloadInfo();
                return _counterInfo.CounterPath.szCounterName;
            }
        }

        public string Description
        {
            get
            {
                ReloadInfo();
                return _counterInfo.szExplainText;
            }
        }

        /// <summary>
        /// PDH_FMT_NOSCALE returns the value without applying ScaleFactor. The value comes from the
        /// data gathered by the owning agent's latest Update.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                PDH_STATUS status;
                PerformanceCounterType permonType;
                PDH_FMT_COUNTERVALUE value;
                status = PDH.PdhGetFormattedCounterValue(
                    _hCounter,
                    PdhFormat.PDH_FMT_DOUBLE | PdhFormat.PDH_FMT_NOSCALE,
                    out permonType,
                    out value);

                // Throw exception if one of the call failed.
                status.TryThrowPdhException("PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);
                // The call can succeed while the value itself carries an error status, so both
                // statuses are checked.
                PDH_STATUS valueStatus = value.CStatus;
                valueStatus.TryThrowPdhException();

                return value._valueUnion.doubleValue;
            }
        }

        public bool TryGetDoubleValue(out double outputValue)
        {
            PDH_STATUS status;
            PerformanceCounterType permonType;
            PDH_FMT_COUNTERVALUE value;
            status = PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_DOUBLE | PdhFormat.PDH_FMT_NOSCALE, out permonType, out value);

            // Either failure yields false and 0 instead of throwing, unlike DoubleValue.
            if (status != PDH_STATUS.ERROR_SUCCESS || value.CStatus != PDH_STATUS.ERROR_SUCCESS)
            {
                outputValue = 0;
                return false;
            }

            outputValue = value._valueUnion.doubleValue;
            return true;
        }

        public int Int32Value
        {
            get
            {
                PDH_STATUS status;
                PerformanceCounterType permonType;
                PDH_FMT_COUNTERVALUE value;
                // PDH_FMT_NOCAP100 keeps percentages above 100 from being capped at 100.
                status = PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_LONG | PdhFormat.PDH_FMT_NOSCALE | PdhFormat.PDH_FMT_NOCAP100, out permonType, out value);

                // Throw exception if one of the call failed.
                status.TryThrowPdhException("PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);
                PDH_STATUS valueStatus = value.CStatus;
                valueStatus.TryThrowPdhException();

                return value._valueUnion.longValue;
            }
        }

        public ulong UInt64Value
        {
            get
            {
                PDH_STATUS status;
                PerformanceCounterType permonType;
                PDH_FMT_COUNTERVALUE value;
                status = PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_LARGE | PdhFormat.PDH_FMT_NOSCALE | PdhFormat.PDH_FMT_NOCAP100, out permonType, out value);

                // Throw exception if one of the call failed.
                status.TryThrowPdhException("PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);
                PDH_STATUS valueStatus = value.CStatus;
                valueStatus.TryThrowPdhException();

                // Reads the 64-bit LARGE member of the union that the LARGE format fills.
                return value._valueUnion.largeValue;
            }
        }
    }


}
