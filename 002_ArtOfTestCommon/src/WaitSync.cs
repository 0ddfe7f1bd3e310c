namespace ArtOfTest.Common
{
    using System;
    using System.Threading;
    using ArtOfTest.Common.Exceptions;

    /// <summary>
    /// Provides a Wait instance that waits synchronously until the wait results in 
    /// a certain condition or error. When there is no error these method silently return.
    /// In the event of an error, the related exception type is thrown.
    /// </summary>
    public class WaitSync : WaitAsync
    {
        /// <summary>
        /// Null while a wait is running; set from the WaitCompleted handler.
        /// </summary>
        private WaitResult _waitResult;
        private AutoResetEvent _waitSignal;
        /// <summary>
        /// True by default, so every For call throws on any result other than ConditionMet.
        /// </summary>
        private bool _autoCheckResult;

        /// <summary>
        /// Creates a new instance of this WaitSync object for the timeout specified.
        /// </summary>
        /// <param name="timeout">The maximum time to wait for this wait operation to complete. In msec.</param>
        /// <param name="checkInterval">The time in msec to wait for before checking any conditions (for WaitResultTypes ConditionMet and ConditionNotMet)</param>
        public WaitSync(int timeout, int checkInterval)
            : base(timeout, checkInterval)
        {
            // Subscribed once for the lifetime of the object. Every completed wait, including
            // waits started through base calls, lands in this handler.
            WaitCompleted += new EventHandler<WaitCompleteEventArgs>(WaitSync_WaitCompleted);
            // Auto-reset, so each completion releases exactly one WaitOne.
            _waitSignal = new AutoResetEvent(false);
            _autoCheckResult = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread. _waitResult is assigned before Set so the blocked caller
        /// sees it once released.
        /// </summary>
        private void WaitSync_WaitCompleted(object sender, WaitCompleteEventArgs e)
        {
            _waitResult = e.WaitResult;
            _waitSignal.Set();
        }

        /// <summary>
        /// If this synchronous wait is complete then we'll hold the wait result object which indicates
        /// the final result of this wait. the value returned is the same as the <see cref="WaitCompleteEventArgs"/> event holds.
        /// </summary>
        public WaitResult SyncWaitResult
        {
            get { return _waitResult; }
        }

        /// <summary>
        /// Gets or sets whether calling any 'For' methods on this object will automatically throw
        /// an exception (defined by the <see cref="WaitResultType"/> <see cref="SyncWaitResult"/>
        /// property). 
        /// </summary>
        /// <remarks>This value is true by default. If you set this to false you can then manually check
        /// the result by calling <see cref="CheckResult"/></remarks>
        public bool AutoCheckResult
        {
            get { return _autoCheckResult; }
            set { _autoCheckResult = value; }
        }

        /// <summary>
        /// Checks the result of the last sync wait and throws an exception if that wait returned with another result than ConditionMet.
        /// </summary>
        /// <remarks>Use this method when the <see cref="AutoCheckResult"/> property of this object is set to false,
        /// otherwise the object checks the result automatically after the wait has finished waiting.</remarks>
        /// <param name="wait">The wait object.</param>
        public static void CheckResult(WaitSync wait)
        {
            CheckResult(wait, string.Empty);
        }

        /// <summary>
        /// Checks the result of the last sync wait and throws an exception if that wait returned with another result than ConditionMet.
        /// </summary>
        /// <remarks>Use this method when the <see cref="AutoCheckResult"/> property of this object is set to false,
        /// otherwise the object checks the result automatically after the wait has finished waiting.</remarks>
        /// <param name="wait">The wait object.</param>
        /// <param name="extraExceptionInfo">Extra information to be appended to the exception message if thrown</param>
        public static void CheckResult(WaitSync wait, string extraExceptionInfo)
        {
            // A null result means no completion has been recorded since the last reset.
            if (wait.SyncWaitResult != null)
            {
                if (wait.SyncWaitResult.ResultType != WaitResultType.ConditionMet)
                {
                    if (wait.SyncWaitResult.ResultType == WaitResultType.TimedOut)
                    {
                        // The wait's own error text is replaced here by a fixed message plus
                        // extraExceptionInfo.
                        string exceptionMessage = "Wait for condition has timed out";

                        if (!string.IsNullOrEmpty(extraExceptionInfo))
                        {
                            // For example, "Wait for condition has timed out: Login page" when
                            // extraExceptionInfo is "Login page".
                            exceptionMessage = string.Format("{0}: {1}", exceptionMessage, extraExceptionInfo);
                        }

                        throw new TimeoutException(exceptionMessage);
                    }
                    else if(wait.SyncWaitResult.ResultType == WaitResultType.ElementNotFound)
                    {
                        throw new FindElementException(wait.SyncWaitResult.Error);
                    }
                    else
                    {
                        // Covers ErrorAbort, NotSet and any other non-ConditionMet value.
                        throw new ApplicationException(string.Format("Exception thrown during the wait for a condition. Error: {0}", wait.SyncWaitResult.Error));
                    }

                }
            }
            else
            {
                throw new ApplicationException("Unexpected error. SyncWaitResult was null for this wait");
            }
        }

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
        public void For<T, V>(Func<T, V, bool> func, T target, V custom, int timeout)
        {
            For(func, target, custom, false, timeout);
        }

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
        public override void For<T, V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout)
        {
            // Must be reset before the base call starts the worker. A fast completion could
            // otherwise be overwritten, or a stale result read.
            _waitResult = null; // ALWAYS RESET THIS WHEN IT RETURN TO A NEW WAIT;
            base.For(func, target, custom, invertCondition, timeout);
            // Blocks with no timeout of its own. It returns only when WaitCompleted fires, which
            // depends on the timeout callback finishing.
            _waitSignal.WaitOne();

            // When false, callers inspect SyncWaitResult or call CheckResult themselves.
            if (_autoCheckResult)
            {
                CheckResult(this);
            }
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
        public override void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout)
        {
            _waitResult = null; // ALWAYS RESET THIS WHEN IT RETURN TO A NEW WAIT;
            base.For(predicate, target, invertCondition, timeout);
            _waitSignal.WaitOne();

            if (_autoCheckResult)
            {
                CheckResult(this);
            }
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
        public void For<T>(Predicate<T> predicate, T target, int timeout)
        {
            For(predicate, target, false, timeout);
        }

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
        public void For<T>(Func<T, bool> assert, T control, int timeout, int checkInterval, object target)
        {
            // checkInterval and target are not used here; the instance CheckInterval still
            // controls polling.
            _waitResult = null; // ALWAYS RESET THIS WHEN IT RETURN TO A NEW WAIT;
            // Converting Func<T,bool> to Predicate<T> lets this path share the SimplePredicate
            // wait.
            base.For<T>(new Predicate<T>(assert), control, false, timeout);
            _waitSignal.WaitOne();

            if (_autoCheckResult)
            {
                CheckResult(this);
            }
        }
    }
}
