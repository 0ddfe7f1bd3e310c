namespace ArtOfTest.Common
{
    using System;
    using System.Reflection;
    using System.Threading;
    using ArtOfTest.Common.Exceptions;

    /// <summary>
    /// Provides an object that waits for certain condition(s)
    /// in an async mode. This object can be held
    /// and used at any time during the application session.
    /// </summary>
    public class WaitAsync
    {
        #region Vars and Constructor
        /// <summary>
        /// Holds the event for any consumers that wish to listen
        /// to what result type this wait is finishing with.
        /// </summary>
        public event EventHandler<WaitCompleteEventArgs> WaitCompleted;

        /// <summary>
        /// Stored but never read in the shown code; each wait uses the timeout passed to For
        /// instead.
        /// </summary>
        private int _timeout;   // Holds the maximum time to wait for as an integer
        string _errorInfo = string.Empty;   // Holds any error info if the wait errored. For example a FindElementException, will have the error info set from this variable.
        /// <summary>
        /// Set by the worker thread once it has left its loop or finished, so the timeout
        /// callback knows the worker has stopped.
        /// </summary>
        private volatile bool _cancelled;   // Holds a cancelled flag if the wait have been cancelled from an external thread typically by a timeout.
        private WaitResultType _result; // Holds the result type to wait for.
        private int _conditionCheckInterval;    // Holds the time in msec we have to sleep before checking any wait conditions for certain result types (ConditionMet and ConditionNotMet).
        /// <summary>
        /// Set by the timeout callback. The worker checks it once per pass, so a cancel takes
        /// effect after the current condition check and sleep finish.
        /// </summary>
        private volatile bool _cancel;  // Cancels the wait operations, should be set from an external thread (see the Timeout method for an example).

        /// <summary>
        /// Used to hold the generic args for the worker thread.
        /// </summary>
        private struct WaitParams<T, V>
        {
            /// <summary>
            /// Selects which of GenericInvoke or SimplePredicate the worker calls; only the
            /// matching delegate is set.
            /// </summary>
            public WaitType WaitType;
            public T Target;
            public V Custom;
            /// <summary>
            /// When true, the wait ends once the condition returns false instead of true.
            /// </summary>
            public bool InvertCondition;
            /// <summary>
            /// Signalled by the worker when it finishes on its own, which stops the timeout
            /// registration from firing as a timeout.
            /// </summary>
            public WaitHandle WaitHandle;
            /// <summary>
            /// Filled in on the worker's copy of the struct, then copied into the instance fields
            /// on completion.
            /// </summary>
            public WaitResultType ResultType;
            public string ErrorInfo;

            public Func<T, V, bool> GenericInvoke;
            public Predicate<T> SimplePredicate;
        }

        /// <summary>
        /// Holds the the fixed time in milliseconds this object will wait for wait conditions that are entirely dependant on time.
        /// </summary>
        public int CheckInterval { get { return _conditionCheckInterval; } set { _conditionCheckInterval = value; } }

        /// <summary>
        /// Initializes a WaitFor object that contains a separate CheckInterval for conditions.
        /// </summary>
        /// <param name="timeout">The maximum time in msec this object will wait for <see cref="WaitResultType"/>s that are dependant on the browser. </param>
        /// <param name="checkInterval">The time in msec to wait for before checking any conditions (for WaitResultTypes ConditionMet and ConditionNotMet).</param>
        public WaitAsync(int timeout, int checkInterval)
        {
            // A timeout in milliseconds.
            _timeout = timeout;
            _conditionCheckInterval = checkInterval;
        }
        #endregion

        /// <summary>
        /// Waits for one of the WaitResultType conditions as defined by the Func delegate.
        /// </summary>
        /// <remarks>This is a template method that allows you to control the type of wait
        /// condition you are looking for in the most modular and generic way. It can
        /// be used for example to change the generic parameter T to ElementProxy so you'll be able
        /// to control WaitForElement. Below is an example where this method is used with an anonymous method
        /// to wait for a specific url on the browser page:
        /// <code>
        /// Wait.For( // Wait a max of 5 secs (browser time) for the Url to become "url2"
        ///    delegate(string curUrl, string targetUrl)
        ///    { return curUrl == targetUrl }, _window.Url, "url2", WaitResultType.ConditionMet, 5000);
        /// </code>
        /// Note the above is a single line of code.
        /// </remarks>
        /// <typeparam name="T">The generic type this method will work with. The actual type
        /// or class that this method will work with. For example to work with
        /// Html window you would type typeof(BrowserWindow) in this param.</typeparam>
        /// <typeparam name="V">The second generic type this method will work with. The actual type
        /// or class for custom info that this method will be passed as the second parameter of the
        /// Func delegate, for example if the custom arg of this method is the browser window Url
        /// then V must be a string.</typeparam>
        public virtual void For<T, V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout)
        {
            // This is a struct, so the worker gets a boxed copy. Results travel back through
            // _worker_RunWorkerCompleted, not through this local.
            WaitParams<T, V> waitParams = new WaitParams<T, V>();
            waitParams.WaitType = WaitType.GenericInvoke;
            waitParams.Target = target;
            waitParams.Custom = custom;
            waitParams.InvertCondition = invertCondition;
            waitParams.GenericInvoke = func;

            ForInternal(waitParams, timeout);
        }

        /// <summary>
        /// Waits for one of the WaitResultType conditions as defined by the Predicate delegate.
        /// </summary>
        /// <remarks>This is a template method that allows you to control the type of wait
        /// condition you are looking for in the most modular and generic way. It can
        /// be used for example to change the generic parameter T to ElementProxy so you'll be able
        /// to control WaitForElement. Below is an example where this method is used with an anonymous method
        /// to wait for a specific url on the browser page:
        /// <code>
        /// Wait.For( // Wait a max of 5 secs (browser time) for the Url to become "url2"
        ///    delegate(string curUrl, string targetUrl)
        ///    { return curUrl == targetUrl }, _window.Url, "url2", WaitResultType.ConditionMet, 5000);
        /// </code>
        /// Note the above is a single line of code.
        /// </remarks>
        /// <typeparam name="T">The generic type this method will work with. The actual type
        /// or class that this method will work with. For example to work with
        /// Html window you would type typeof(BrowserWindow) in this param.</typeparam>
        public virtual void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout)
        {
            WaitParams<T, object> waitParams = new WaitParams<T, object>();
            waitParams.WaitType = WaitType.SimplePredicate;
            waitParams.InvertCondition = invertCondition;
            waitParams.Target = target;
            waitParams.Custom = null;
            waitParams.SimplePredicate = predicate;

            ForInternal(waitParams, timeout);
        }

        /// <summary>
        /// Returns as soon as the work is queued. The outcome arrives only through WaitCompleted,
        /// raised on a thread-pool thread.
        /// </summary>
        private void ForInternal<T, V>(WaitParams<T, V> waitParams, int timeout)
        {
            // clear the previous status
            _result = WaitResultType.NotSet;
            // Reset before the new worker starts, so a result from an earlier wait cannot leak
            // into this one.
            _errorInfo = string.Empty;

            // Both flags must be cleared before queuing. Otherwise a worker could exit at once, or
            // the timeout callback could stop spinning early on a stale value.
            _cancel = false;
            _cancelled = false;

            // Create the wait handle that signals the completion of the work item.
            AutoResetEvent waitHandle = new AutoResetEvent(false);
            // Assigned before queuing, because the worker receives a boxed copy and later changes
            // to this local would not reach it.
            waitParams.WaitHandle = waitHandle;

            // start the thread            
            if (!ThreadPool.QueueUserWorkItem(new WaitCallback(_worker_DoWork<T, V>), waitParams))
            {
                // Nothing has been registered yet, so no WaitCompleted event will be raised for
                // this call.
                throw new InvalidOperationException("Unable to queue a work item in the thread pool!");
            }

            // set the timeout
            ThreadPool.RegisterWaitForSingleObject(
               waitHandle,
               new WaitOrTimerCallback(WaitTimedOutCallback),
               null,
               timeout,
               true);
        }

        /// <summary>
        /// Runs once, because executeOnlyOnce is true. timedOut is false when the worker signalled
        /// the handle first, and the worker's result is reported unchanged.
        /// </summary>
        private void WaitTimedOutCallback(object state, bool timedOut)
        {
            // On a timeout the worker may still be inside the condition delegate. It is told to
            // stop, and this callback waits for it, so the TimedOut result cannot be overwritten
            // afterwards.
            if (timedOut)
            {
                _cancel = true;
                // Spins with no upper bound. If the condition delegate never returns, this
                // callback never returns and WaitCompleted is never raised.
                while (_cancelled != true)
                {
                    Thread.Sleep(25);
                    Thread.Sleep(0);
                }

                _result = WaitResultType.TimedOut;
                _errorInfo = "Wait for condition timed out!";
            }

            // Raised on a thread-pool thread in both the timed-out and completed cases.
            OnWaitComplete(new WaitCompleteEventArgs(new WaitResult(_result, _errorInfo)));
        }

        /// <summary>
        /// Copies the result into the instance before signalling, so the timeout callback reads the
        /// final values when it runs.
        /// </summary>
        private void _worker_RunWorkerCompleted<T, V>(WaitParams<T, V> waitParams)
        {
            _result = waitParams.ResultType;
            _errorInfo = waitParams.ErrorInfo;
            _cancelled = true;
            
            ((AutoResetEvent)waitParams.WaitHandle).Set();
        }

        /// <summary>
        /// Thread-pool entry point. waitParam is the boxed WaitParams queued by ForInternal.
        /// </summary>
        private void _worker_DoWork<T, V>(object waitParam)
        {
            WaitParams<T, V> waitParams = (WaitParams<T, V>)waitParam;
            try
            {
                // The condition is checked first, so one that is already true finishes without any
                // sleep.
                while (_cancel != true)
                {
                    bool exists;
                    if (waitParams.WaitType == WaitType.SimplePredicate)
                    {
                        exists = waitParams.SimplePredicate(waitParams.Target);
                    }
                    else
                    {
                        // DynamicInvoke goes through reflection. An exception thrown by the
                        // delegate comes back wrapped, so it reaches the general catch below, not
                        // the FindElementException catch.
                        exists = (bool)waitParams.GenericInvoke.DynamicInvoke(waitParams.Target, waitParams.Custom);
                    }
                    
                    // The XOR-style test between exists and InvertCondition decides success. For
                    // example, InvertCondition true with exists false counts as ConditionMet.
                    if ((!waitParams.InvertCondition && exists == true) ||
                         (waitParams.InvertCondition && exists == false))
                    {
                        waitParams.ResultType = WaitResultType.ConditionMet;
                        break;
                    }

                    // Check to see if any refreshes are necessary before we check again. Save the target to the type
                    // just so we can cast it AS the target type for 'Refresh' to be called on that type only if those
                    // types are our custom controls.
                    CallRefreshIfNeeded(waitParams.Target);

                    // With a CheckInterval of 0 this becomes a tight polling loop, softened only
                    // by the Sleep(0) that yields the thread.
                    Thread.Sleep(_conditionCheckInterval);
                    Thread.Sleep(0);
                }

                // After a cancel the handle is not signalled. The timeout callback supplies the
                // TimedOut result instead.
                if (_cancel != true)
                {
                    _worker_RunWorkerCompleted(waitParams);
                }
                else
                {
                    // Tells the spinning timeout callback that this thread has stopped touching
                    // shared state.
                    _cancelled = true;
                }
            }
            catch (FindElementException feEx)
            {
                // Exceptions still signal completion, so the wait ends early with an error result
                // instead of waiting out the timeout.
                waitParams.ErrorInfo = "Error locating element while waiting on condition. Error: " + feEx.ToString();
                waitParams.ResultType = WaitResultType.ElementNotFound;
                _worker_RunWorkerCompleted(waitParams);
            }
            catch (Exception ex)
            {
                waitParams.ErrorInfo = "Unexpected error while waiting on condition. Error: " + ex.ToString();
                waitParams.ResultType = WaitResultType.ErrorAbort;
                _worker_RunWorkerCompleted(waitParams);
            }
        }

        /// <summary>
        /// Uses the static type T, not the runtime type of target, to decide whether Refresh is
        /// called.
        /// </summary>
        private void CallRefreshIfNeeded<T>(T target)
        {
            Type t = typeof(T);

            // Quickly check if it is a descendant of one of our custom controls. If it is then
            // don't worry about finding "Refresh" by reflection. The right object will be found
            // and the refresh method will be called.
            while (t.BaseType != null)
            {
                // Matched by full name so this assembly does not need a reference to the
                // assemblies that define these types.
                if (t.FullName == "ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl" ||
                    t.FullName == "ArtOfTest.WebAii.ObjectModel.Element" ||
                    t.FullName == "ArtOfTest.WebAii.Silverlight.FrameworkElement")
                {
                    break;
                }

                t = t.BaseType;
            }

            // A non-null BaseType here means the loop broke on a match. Reaching System.Object, or
            // an unmatched chain, calls nothing.
            if (t.BaseType != null)
            {
                if (t.FullName.EndsWith(".HtmlControl"))
                {
                    Type ourType = typeof(T);
                    ourType.GetMethod("Refresh").Invoke(target, null);
                }
                else if (t.FullName.EndsWith(".FrameworkElement"))
                {
                    Type ourType = typeof(T);
                    ourType.GetMethod("Refresh").Invoke(target, null);
                }
                else if (t.FullName.EndsWith(".Element"))
                {
                    Type ourType = typeof(T);
                    // Looked up on T itself, so T must expose a public Refresh(bool).
                    MethodInfo mi = ourType.GetMethod("Refresh", new Type[] { typeof(bool) });
                    mi.Invoke(target, new object[] { true });
                }
            }
        }

        /// <summary>
        /// Fires when the wait is completed. Applications can listen to this event though the Wait instead of calling other
        /// overloadings of the Wait methods like Wait.For(). You still have to hold onto the instantiated instance as you do
        /// with other events.
        /// </summary>
        protected void OnWaitComplete(WaitCompleteEventArgs args)
        {
            // The event is read twice, so a handler removed on another thread between the check
            // and the call can still cause a null call.
            if (WaitCompleted != null)
            {
                WaitCompleted(this, args);
            }
        }
    }
}
