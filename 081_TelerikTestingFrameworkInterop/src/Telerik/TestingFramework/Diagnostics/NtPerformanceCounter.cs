/*
 * Wraps one Windows PDH performance counter, named by a path, and reads its metadata and current
 * value. The constructor only validates the path. The PDH counter handle `_hCounter` and the
 * owning `_agent` are filled in when an
 * `NtPerformanceCounterQueryAgent.NtPerformanceCounterCollection` adds the counter, and `Detach`
 * releases both. Metadata comes from one `PdhGetCounterInfo` call, cached in `_counterInfo` until
 * a scale change invalidates it. Value properties format whatever the owning query last collected,
 * so the agent's `Update` must run before they report anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Diagnostics
{
    [DebuggerDisplay("{NormalizedFullCounterPath}")]
    public class NtPerformanceCounter
    {
        #region "Instantiation"

        /// <summary>
        /// Runs lazily, one expansion per call. Each expanded path becomes its own validated
        /// counter that is not yet attached to any query.
        /// </summary>
        public static IEnumerable<NtPerformanceCounter> ExpandWildCardPath(string strWildCardPath)
        {
            foreach (var strExpandedPath in PDH.PdhExpandWildCardPath(null, strWildCardPath))
            {
                yield return new NtPerformanceCounter(strExpandedPath);
            }
        }

        /// <summary>
        /// Rejects any path with '*' before asking PDH to validate it, so each instance stands for
        /// exactly one counter. A failing PDH status is turned into an exception by
        /// `TryThrowPdhException`.
        /// </summary>
        public NtPerformanceCounter(String strInputCounterPath)
        {
            _strInputCounterPath = strInputCounterPath;

            if (_strInputCounterPath.Contains("*"))
                throw new Exception("NtPerfCounter by design only applies to a single performance counter. For wildcard support, use the static function ExpandWildCardPath.");

            PDH.PdhValidatePath(strInputCounterPath).TryThrowPdhException();
        }
        /// <summary>
        /// Builds the path from object, instance and counter name, then goes through the same '*'
        /// check and PDH validation as a path given directly.
        /// </summary>
        public NtPerformanceCounter(string strObjectName, string strInstanceName, string strCounterName)
            : this(PDH.PdhMakeCounterPath(strObjectName, strInstanceName, strCounterName))
        {
        }
        public override string ToString()
        {
            return _strInputCounterPath;
        }

        #endregion

        #region "Data integrity"

        /// <summary>
        /// Set by the collection's `Add` after PDH accepts the counter, and cleared by `Detach`. A
        /// non-null value means the counter currently belongs to that agent's query.
        /// </summary>
        internal NtPerformanceCounterQueryAgent _agent;

        public NtPerformanceCounterQueryAgent Agent
        {
            get { return _agent; }
        }

        /// <summary>
        /// Called by the collection's `Remove` and `Clear`, and by a failed `Add`. It drops the
        /// cached info, removes the PDH counter only if a handle exists, then nulls the handle and
        /// the agent, so calling it twice is harmless.
        /// </summary>
        public void Detach()
        {
            _counterInfo = null;
            if (!_hCounter.IsNull)
            {
                PDH.PdhRemoveCounter(_hCounter).TryThrowPdhException("PdhRemoveCounter(\"{0}\") failed on handle {1}.", _strInputCounterPath, _hCounter);
                _hCounter = PDH_HCOUNTER.NULL;
            }
            _agent = null;
        }

        #endregion

        #region "Attributes/properties"

        internal string _strInputCounterPath;
        internal PDH_HCOUNTER _hCounter;
        PDH_COUNTER_INFO.Managed _counterInfo;

        /// <summary>
        /// Queries PDH only when nothing is cached. It needs the handle from `Add`, so
        /// `ObjectName`, `Description` and the other info properties are only meaningful on an
        /// added counter.
        /// </summary>
        void ReloadInfo()
        {
            if (_counterInfo == null)
            {
                PDH.PdhGetCounterInfo(_hCounter, true, out _counterInfo);
            }
        }
        /// <summary>
        /// Clears both cached values, so the next read of either one fetches fresh info from PDH.
        /// </summary>
        void InvalidateInfo()
        {
            _counterInfo = null;
            _strNormalizedFullCounterPath = null;
        }

        public string InputCounterPath { get { return _strInputCounterPath; } }
        
        internal string _strNormalizedFullCounterPath;
        public string NormalizedFullCounterPath
        {
            get
            {
                if (_strNormalizedFullCounterPath == null)
                {
                    ReloadInfo();
                    // Rebuilds the path from the elements PDH returned. The result is PDH's
                    // canonical form, which can differ from the text passed in, such as an added
                    // machine name.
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
                // Changes the scale on the PDH handle, then invalidates the cache so the getter
                // reloads `lScale` instead of returning the old value.
                PDH.PdhSetCounterScaleFactor(_hCounter, value).TryThrowPdhException();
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

        public double DoubleValue
        {
            get
            {
                PerformanceCounterType dwType;
                PDH_FMT_COUNTERVALUE valueOut;

                // `PDH_FMT_NOSCALE` keeps the counter's scale factor out of the formatted value,
                // so `ScaleFactor` has no effect on this result.
                PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_DOUBLE | PdhFormat.PDH_FMT_NOSCALE, out dwType, out valueOut).TryThrowPdhException(
                    "PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);

                // A successful call can still carry a bad per-value status, for example when no
                // data has been collected yet. That status is checked separately.
                valueOut.CStatus.TryThrowPdhException();

                return valueOut._valueUnion.doubleValue;
            }
        }
        /// <summary>
        /// Non-throwing form of `DoubleValue`. It succeeds only when both the call status and the
        /// value status are zero, and otherwise outputs 0.
        /// </summary>
        public bool TryGetDoubleValue(out double outputValue)
        {
            PerformanceCounterType dwType;
            PDH_FMT_COUNTERVALUE valueOut;
            bool bSuccess = PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_DOUBLE | PdhFormat.PDH_FMT_NOSCALE, out dwType, out valueOut) == 0 && valueOut.CStatus == 0;
            outputValue = bSuccess ? valueOut._valueUnion.doubleValue : 0d;
            return bSuccess;
        }

        public Int32 Int32Value
        {
            get
            {
                PerformanceCounterType dwType;
                PDH_FMT_COUNTERVALUE valueOut;

                // `PDH_FMT_NOCAP100` lets percentage counters report values above 100 instead of
                // being clipped.
                PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_LONG | PdhFormat.PDH_FMT_NOSCALE | PdhFormat.PDH_FMT_NOCAP100, out dwType, out valueOut).TryThrowPdhException(
                    "PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);

                valueOut.CStatus.TryThrowPdhException();

                return valueOut._valueUnion.longValue;
            }
        }

        public UInt64 UInt64Value
        {
            get
            {
                PerformanceCounterType dwType;
                PDH_FMT_COUNTERVALUE valueOut;

                // Same status checks as `Int32Value`, but asks PDH for the 64-bit form of the
                // value.
                PDH.PdhGetFormattedCounterValue(_hCounter, PdhFormat.PDH_FMT_LARGE | PdhFormat.PDH_FMT_NOSCALE | PdhFormat.PDH_FMT_NOCAP100, out dwType, out valueOut).TryThrowPdhException(
                    "PdhGetFormattedCounterValue(hCounter = {0}) failed.", _hCounter);

                valueOut.CStatus.TryThrowPdhException();

                return valueOut._valueUnion.largeValue;
            }
        }

        #endregion

    } // class: NtPerformanceCounter
} // namespace
