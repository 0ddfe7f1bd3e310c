using System;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Provides Synchronous wait operations on a class implementing IElement or DOM elements. This object can be used
    /// interchangeably with WaitAsync
    /// </summary>
    public class WaitSync : WaitAsync
    {
        /// <summary>
        /// Set by the WaitCompleted handler on a thread-pool thread and read after _waitSignal is
        /// signalled.
        /// </summary>
        private WaitResult _waitResult;
        private AutoResetEvent _waitSignal;
        private bool _autoCheckResult;

        public WaitSync(int timeout, int checkInterval)
            : base(timeout, checkInterval)
        {
            WaitCompleted += new EventHandler<WaitCompleteEventArgs>(WaitSync_WaitCompleted);
            _waitSignal = new AutoResetEvent(false);
            _autoCheckResult = true;
        }

        private void WaitSync_WaitCompleted(object sender, WaitCompleteEventArgs e)
        {
            _waitResult = e.WaitResult;
            _waitSignal.Set();
        }

        /// <summary>
        /// When the last wait is completed, you can check the result via this property;
        /// Possible values could be: ConditionMet, ElementNotFound, ErrorAbort, TimedOut
        /// </summary>
        public WaitResult SyncWaitResult
        {
            get { return _waitResult; }
        }

        /// <summary>
        /// Indicates whether to automatically check the SyncWaitResult.ResultType for this wait,
        /// and automatically throw an exception if the result is not as expected.
        /// Default is true.
        /// </summary>
        public bool AutoCheckResult
        {
            get { return _autoCheckResult; }
            set { _autoCheckResult = value; }
        }
        /// <summary>
        /// The amount of time to wait for the thread doing the WaitAsync to complete after the 
        /// Wait timeout has occurred. Typically this will be near instantanious but if a long
        /// pending task needs to be completed first (e.g. the AJAX.Extensions Waiting for Asynchronous Postback Control) this
        /// can be increased to account for that time. Used by WaitSync, and all classes that rely on waitsync (e.g. anything
        /// implementing the ICondition interface.
        /// </summary>
        public int PendingTaskTimeout { get; set; }

        /// <summary>
        /// This method automatically checks the last wait for errors and throws the proper exception
        /// </summary>
        public static void CheckResult(WaitSync wait)
        {
            CheckResult(wait, string.Empty, null);
        }
        /// <summary>
        /// This method automatically checks the last wait for errors and throws the proper exception
        /// </summary>
        public static void CheckResult(WaitSync wait, string extraExceptionInfo, object target = null)
        {
            // A null result means the wait never completed and no fallback result was recorded.
            if (wait.SyncWaitResult != null)
            {
                if (wait.SyncWaitResult.ResultType == WaitResultType.TimedOut)
                {
                    string error = "Wait for condition has timed out";

                    if (string.IsNullOrEmpty(extraExceptionInfo) == false)
                    {
                        error = string.Format("{0}: {1}", error, extraExceptionInfo);
                    }

                    throw new System.TimeoutException(error);
                }
                else if (wait.SyncWaitResult.ResultType == WaitResultType.ElementNotFound)
                {
                    // Only the listed technologies get the find expression added. Any other
                    // technology falls out of the switch and gets the plain error for that
                    // ElementNotFound.
                    if (target != null && target is ITargetElement)
                    {
                        TechnologyType tech = (target as ITargetElement).TechnologyType;
                        switch (tech)
                        {
                            case TechnologyType.Html:
                                // For the Html case, the target must be an Element, or the as-cast
                                // gives null and this throws NullReferenceException.
                                string findExpUsed = (target as Element).FindExpressionUsed.ToString();
                                throw new ArtOfTest.Common.Exceptions.FindElementException(
                                    wait.SyncWaitResult.Error + Environment.NewLine +
                                    "FindExpression used: " + Environment.NewLine +
                                    findExpUsed + Environment.NewLine);

                            case TechnologyType.Silverlight:
                            case TechnologyType.Xaml:
                            case TechnologyType.Wpf:
                                string findExpUsed2 = (target as FrameworkElement).FindInfo.Expression.ToString();
                                throw new ArtOfTest.Common.Exceptions.FindElementException(
                                    wait.SyncWaitResult.Error + Environment.NewLine +
                                    "FindExpression used: " + Environment.NewLine +
                                    findExpUsed2 + Environment.NewLine);
                        }
                        throw new ArtOfTest.Common.Exceptions.FindElementException(
                            wait.SyncWaitResult.Error);
                    }
                    else if (target != null && target is VisualFindInfo)
                    {
                        string findExpUsed = (target as VisualFindInfo).Expression.ToString();
                        throw new ArtOfTest.Common.Exceptions.FindElementException(
                                    wait.SyncWaitResult.Error + Environment.NewLine +
                                    "FindExpression used: " + Environment.NewLine +
                                    findExpUsed + Environment.NewLine);
                    }
                    else
                    {
                        throw new ArtOfTest.Common.Exceptions.FindElementException(
                            wait.SyncWaitResult.Error);
                    }

                }
                else if (wait.SyncWaitResult.ResultType != WaitResultType.ConditionMet)
                {
                    throw new ApplicationException(string.Format("Exception thrown during the wait for a condition. Error: {0}",
                        wait.SyncWaitResult.Error));
                }
            }
            else
            {
                throw new ApplicationException("Unexpected error. SyncWaitResult was null for this wait");
            }
        }

        /// <summary>
        /// Returns whether the condition was met within the timeout.
        /// </summary>
        public bool For<T,V>(Func<T, V, bool> func, T target, V custom, int timeout)
        {
            For(func, target, custom, false, timeout);
            return _waitResult != null && _waitResult.ResultType == WaitResultType.ConditionMet;
        }

        /// <summary>
        /// Blocks the caller until WaitCompleted fires or the trap time passes.
        /// </summary>
        public override void For<T,V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout)
        {
            _waitResult = null;
            base.For(func, target, custom, invertCondition, timeout);
          
            // The trap time must exceed the inner timeout so the inner timeout normally reports
            // first. Example: timeout 5000 gives 10000 with no PendingTaskTimeout, or 5500 with it
            // set to 500.
            int timeoutTrapWaitHandle = PendingTaskTimeout > 0 ? (timeout + PendingTaskTimeout) : timeout * 2;


            // If the trap expires, a late WaitCompleted can still set the AutoResetEvent, and then
            // the next wait on this instance returns at once.
            if (!_waitSignal.WaitOne(timeoutTrapWaitHandle))
            {
                _waitResult = new WaitResult(WaitResultType.TimedOut, "Timed out waiting for wait to complete");
            }

            if (_autoCheckResult)
            {
                CheckResult(this,string.Empty,target);
            }
        }

        public override void For<T,V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout, WaitResultType errorResultType)
        {
            _waitResult = null;
            base.For(func, target, custom, invertCondition, timeout, errorResultType);

            int timeoutTrapWaitHandle = PendingTaskTimeout > 0 ? (timeout + PendingTaskTimeout) : timeout * 2;
            
            if (!_waitSignal.WaitOne(timeoutTrapWaitHandle))
            {
                _waitResult = new WaitResult(WaitResultType.TimedOut, "Timed out waiting for wait to complete");
            }

            if (_autoCheckResult)
            {
                CheckResult(this,string.Empty,target);
            }
        }

        /// <summary>
        /// This is the path all the predicate overloads take.
        /// </summary>
        public override void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout, WaitResultType errorResultType)
        {
            _waitResult = null;
            base.For<T>(predicate, target, invertCondition, timeout, errorResultType);

            int timeoutTrapWaitHandle = PendingTaskTimeout > 0 ? (timeout + PendingTaskTimeout) : timeout * 2;

            if (!_waitSignal.WaitOne(timeoutTrapWaitHandle))
            {
                _waitResult = new WaitResult(WaitResultType.TimedOut, "Timed out waiting for wait to complete");
            }

            if (_autoCheckResult)
            {
                CheckResult(this, string.Empty, target);
            }
        }

        public override void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout)
        {
            For(predicate, target, invertCondition, timeout, WaitResultType.NotSet);
        }

        public void For<T>(Predicate<T> predicate, T target, int timeout)
        {
            For(predicate, target, false, timeout);
        }

        /// <summary>
        /// Derive from pre-defined Conditions and implement it as Conditions
        /// </summary>
        /// <param name="assert">Condition implemented by the user and applied to the timer</param>
        /// <param name="control">control to apply the Condition on</param>
        /// <param name="timeout">Timeout value</param>
        /// <param name="checkInterval">frequency of the check</param>
        /// <param name="target">target used to describe a failed find</param>
        public void For<T>(Func<T, bool> assert, T control, int timeout, int checkInterval, object target)
        {
            // This checkInterval is ignored. Polling uses CheckInterval, and the trap is always
            // timeout times two, whatever PendingTaskTimeout is.
            _waitResult = null;
            // Wrapper for wait async for control element
            base.For<T>(new Predicate<T>(assert), control, false, timeout);

            // NOTE: Wait on handle for 2x, since, the inner wait async should timeout first
            if (!_waitSignal.WaitOne(timeout * 2))
            {
                _waitResult = new WaitResult(WaitResultType.TimedOut, "Timed out waiting for wait to complete");
            }

            if (_autoCheckResult)
            {
                CheckResult(this, string.Empty, target);
            }
        }
    }
}
