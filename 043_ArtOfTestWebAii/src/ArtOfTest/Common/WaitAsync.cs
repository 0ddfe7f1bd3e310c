/*
 * Polls a condition on a thread-pool worker until it holds or a timeout passes, then reports the
 * outcome through the WaitCompleted event without blocking the caller. Each For overload packs its
 * delegate and target into a WaitParams struct and hands it to ForInternal. ForInternal resets the
 * shared fields, queues the worker and registers a timed wait on an AutoResetEvent. The worker
 * either signals that event when it finishes or, once the timeout callback sets _cancel, sets
 * _cancelled and stops; the callback then maps the result and raises the event. The fields are
 * shared by every wait on an instance and reset at the start of each wait.
 */
using System;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.Common
{ 
	public class WaitAsync
	{
		private int _timeout;
		/// <summary>
		/// Set by the worker once it has left its loop or finished. The timeout callback spins
		/// on it, so a worker that returns through any other path must not leave a timed-out wait
		/// spinning.
		/// </summary>
		private volatile bool _cancelled;
		/// <summary>
		/// Outcome of the current wait: seeded with the caller's errorResultType, overwritten by
		/// the worker when it finishes, and mapped by the timeout callback if the worker was
		/// cancelled instead.
		/// </summary>
		private WaitResultType _result;
		private int _conditionCheckInterval;
        /// <summary>
        /// Set only by the timeout callback; the worker checks it before each condition check and
        /// before sleeping.
        /// </summary>
        private volatile bool _cancel;
        private string _errorInfo = string.Empty;

        public event EventHandler<WaitCompleteEventArgs> WaitCompleted;

		/// <summary>
		/// checkInterval is the sleep in milliseconds between condition checks.
		/// </summary>
		public WaitAsync(int timeout, int checkInterval)
		{
			this._timeout = timeout;
			this._conditionCheckInterval = checkInterval;
		}

        /// <summary>
        /// Set or get the polling interval in milliseconds 
        /// </summary>
        public int CheckInterval
        {
            get { return _conditionCheckInterval; }
            set { _conditionCheckInterval = value; }
        }

        public virtual void For<T,V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout)
        {
            WaitParams<T, V> w = new WaitParams<T, V>() 
            { WaitType = WaitType.GenericInvoke, Target = target, Custom = custom, InvertCondition = invertCondition, GenericInvoke = func};

            ForInternal(w, timeout);
        }


        /// <summary>
        /// Forwards through the virtual five-argument overload with NotSet, so a timeout is
        /// reported as TimedOut.
        /// </summary>
        public virtual void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout)
        {
            For(predicate, target, invertCondition, timeout, WaitResultType.NotSet);
        }

        /// <summary>
        /// errorResultType is the result reported if the timeout passes before the worker finishes;
        /// see WaitTimedOutCallback for how it is mapped.
        /// </summary>
        public virtual void For<T,V>(Func<T, V, bool> func, T target, V custom, bool invertCondition, int timeout, WaitResultType errorResultType)
        {
            WaitParams<T, V> w = new WaitParams<T, V>()
            { WaitType = WaitType.GenericInvoke, Target = target, Custom = custom, InvertCondition = invertCondition, GenericInvoke = func };

            ForInternal(w, timeout, errorResultType);
        }

        public virtual void For<T>(Predicate<T> predicate, T target, bool invertCondition, int timeout, WaitResultType errorResultType)
        {
            WaitParams<T, object> w = new WaitParams<T, object>()
            {
                WaitType = WaitType.SimplePredicate,
                InvertCondition = invertCondition,
                Target = target,
                Custom = null,
                SimplePredicate = predicate
            };

            ForInternal(w, timeout, errorResultType);
        }

        private void ForInternal<T, V>(WaitParams<T, V> waitParams, int timeout)
        {
            ForInternal(waitParams, timeout, WaitResultType.NotSet);
        }

        private void ForInternal<T,V>(WaitParams<T,V> waitParams, int timeout, WaitResultType errorResultType)
        {
            // Seeding with errorResultType matters because a cancelled worker leaves _result
            // untouched, so this is what the timeout callback reports.
            _result = errorResultType;
            _errorInfo = string.Empty;
			_cancel = false;
			_cancelled = false;

            AutoResetEvent waitHandle = new AutoResetEvent(false);
            // Set before queueing: the struct is boxed as the work item's state, so the worker
            // gets a copy and later changes here would not reach it.
            waitParams.WaitHandle = waitHandle;

            bool result = ThreadPool.QueueUserWorkItem(new WaitCallback(_worker_DoWork<T,V>), waitParams);
			
			if(!result) { throw new InvalidOperationException("Unable to queue a work item in the thread pool!"); }

			//register for wait timeout
			ThreadPool.RegisterWaitForSingleObject(waitHandle, WaitTimedOutCallback, null, timeout, true);
		}

		/// <summary>
		/// Runs on a pool thread either when the worker signals the handle (timedOut false) or when
		/// timeout milliseconds pass first (timedOut true). On timeout it asks the worker to stop
		/// and spins until it has, which can take one more condition check, refresh and check
		/// interval.
		/// </summary>
		private void WaitTimedOutCallback(object state, bool timedOut)
		{
			if(timedOut)
			{
				_cancel = true;
				while(_cancelled == false)
				{					
					Thread.Sleep(25);
					Thread.Sleep(0);
				}

				// Only NotSet and ElementNotFound are mapped; any other seeded errorResultType is
				// reported as is, with the error info left empty.
				if(_result == WaitResultType.NotSet)
				{
					_result = WaitResultType.TimedOut;
					_errorInfo = "Wait for condition timed out!";
				}
				else if(_result == WaitResultType.ElementNotFound)
				{
					_errorInfo = "Element Not found!";
				}
			}

            OnWaitComplete(new WaitCompleteEventArgs(new WaitResult(_result, _errorInfo)));
        }

        /// <summary>
        /// Publishes the worker's result before setting _cancelled and signalling, so the callback
        /// reads it and a spinning timeout callback can exit.
        /// </summary>
        private void _worker_RunWorkerCompleted<T, V>(WaitParams<T, V> waitParams)
        {
            _result = waitParams.ResultType;
            _errorInfo = waitParams.ErrorInfo;
            _cancelled = true;
           
			((AutoResetEvent)waitParams.WaitHandle).Set();
        }

        private void _worker_DoWork<T, V>(object waitParam)
        {
            TraceInfo.SetTraceInfoName(Thread.CurrentThread, "WaitAsync polling wait worker");
            WaitParams<T, V> wp = (WaitParams<T, V>)waitParam;

            try
            {
                while (_cancel == false)
                {
                    bool result = false;

                    if (wp.WaitType == WaitType.SimplePredicate)
                    {
                        result = wp.SimplePredicate(wp.Target);
                    }
                    else
                    {
                        // DynamicInvoke wraps anything func throws in TargetInvocationException,
                        // so those errors reach the general catch below.
                        result = (bool)wp.GenericInvoke.DynamicInvoke(wp.Target, wp.Custom);
                    }

                    // The condition is met when the result differs from InvertCondition: with
                    // invert true, a predicate returning false ends the wait.
                    if (
                        (wp.InvertCondition == false && result == true ||
                        (wp.InvertCondition == true && result == false))
                        )
                    {
                        wp.ResultType = WaitResultType.ConditionMet;
                        break;
                    }

                    // Refreshes between checks so the next check reads refreshed data when T is
                    // one of the element types handled there.
                    CallRefreshIfNeeded(wp.Target);

                    // Checked before sleeping so a timeout does not wait out another interval.
                    if (_cancel) break;

                    Thread.Sleep(_conditionCheckInterval);
                    Thread.Sleep(0);
                }

                // A cancelled worker only releases the spinning timeout callback; it does not
                // signal the handle, and the callback maps the result.
                if (_cancel)
                {
                    _cancelled = true;
                }
                else
                {
                    _worker_RunWorkerCompleted(wp);
                }
            }
            catch (ArtOfTest.Common.Exceptions.FindElementException fee)
            {
                wp.ErrorInfo = "Error locating element while waiting on condition. Error: " + fee.ToString();
                wp.ResultType = WaitResultType.ElementNotFound;
                _worker_RunWorkerCompleted(wp);
            }
            catch (Exception ex)
            {
                wp.ErrorInfo = "Unexpected error while waiting on condition. Error: " + ex.ToString();
                wp.ResultType = WaitResultType.ErrorAbort;
                _worker_RunWorkerCompleted(wp);
            }
            finally
            {
                // Pool threads are reused, so the trace name is cleared.
                TraceInfo.SetTraceInfoName(Thread.CurrentThread, null);
            }
        }

        /// <summary>
        /// Refreshes the target via reflection when the static type T derives from one of three
        /// element base types matched by full name; object or any unrelated T is left alone. Only
        /// exceptions thrown inside Refresh are swallowed; others reach the worker's catches.
        /// </summary>
        private void CallRefreshIfNeeded<T>(T target)
        {
            try
            {
                Type targetType = typeof(T);
                // Walks up from T until a listed name or object, whose BaseType is null; a type
                // derived from HtmlControl stops at HtmlControl.
                while (targetType.BaseType != null &&
                    targetType.FullName != "ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl" &&
                    targetType.FullName != "ArtOfTest.WebAii.ObjectModel.Element" &&
                    targetType.FullName != "ArtOfTest.WebAii.Silverlight.FrameworkElement")
                {
                    targetType = targetType.BaseType;
                }

                if (targetType.BaseType != null)
                {
                    // Html control
                    if (targetType.FullName.EndsWith(".HtmlControl"))
                    {
                        // Automatically retrieve the info on the object.
                        typeof(T).GetMethod("Refresh").Invoke(target, null);
                    }
                    // Framework element (Silverlight, WPF, Xaml)                    
                    else if (targetType.FullName.EndsWith(".FrameworkElement"))
                    {
                        typeof(T).GetMethod("Refresh").Invoke(target, null);
                    }
                    // Html Normal element
                    else if (targetType.FullName.EndsWith(".Element"))
                    {
                        // Element types are refreshed through the Refresh(bool) overload, passed
                        // true.
                        typeof(T).GetMethod("Refresh", new Type[] { typeof(bool) }).Invoke(target, new object[] { true });
                    }
                }
            }
            // If there is an exception with this refresh, we should let it continue;
            // this is just an attempt to auto-refresh the element info.
            catch (System.Reflection.TargetInvocationException te)
            {
                TraceInfo.TestStudio.ReportException(te);
            }
        }

        /// <summary>
        /// Raised on the pool thread that ran the registered wait callback, not on the caller's
        /// thread.
        /// </summary>
        protected void OnWaitComplete(WaitCompleteEventArgs args)
        {
            if (WaitCompleted != null)
            {
                WaitCompleted(this, args);
            }
        }
        
        /// <summary>
        /// Per-wait data handed to the worker by value; the worker fills ResultType and ErrorInfo
        /// on its own copy and passes that copy to _worker_RunWorkerCompleted.
        /// </summary>
        private struct WaitParams<T,V>
        {
            public WaitType WaitType;
            public T Target;
            public V Custom;
            public bool InvertCondition;
            public System.Threading.WaitHandle WaitHandle;
            public WaitResultType ResultType;
            public string ErrorInfo;
            public Func<T, V, bool> GenericInvoke;
            public Predicate<T> SimplePredicate;
        };
    }
}
