using System;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Threading;
using ArtOfTest.Common.Exceptions;
using System.Diagnostics;
using ArtOfTest.WebAii.Silverlight.UI;


namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Wait class for a FrameworkElement.
    /// </summary>
    public class VisualWait
    {
        #region Fields

        private FrameworkElement _element;
        private WaitSync _waiter;
        private int _defaultTimeout;

        #endregion Fields 

        #region Constructors

        internal VisualWait(FrameworkElement element)
        {
            _element = element;
            // Default timeout 5000 ms, polled every 250 ms.
            _defaultTimeout = 5000;
            _waiter = new WaitSync(_defaultTimeout, 250);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Waits until the FrameworkElement.Visibility is Visible with the default timeout of 5000 ms.
        /// </summary>
        public void ForVisible()
        {
            ForVisible(_defaultTimeout);
        }
        /// <summary>
        /// Waits until the FrameworkElement.Visibility is Visible with the specified timeout value.
        /// </summary>
        public void ForVisible(int timeout)
        {
            int t = timeout;

            // A proxy must be resolved first. The time that takes is subtracted from the budget,
            // so the total stays within timeout. For example, a timeout of 5000 with 1200 ms spent
            // resolving leaves 3800 for visibility.
            if (_element.IsProxy)
            {
                Stopwatch s = new Stopwatch();
                s.Start();
                this.ForExists(timeout);
                timeout -= (int)s.ElapsedMilliseconds;
                s.Stop();
            }
            _waiter.For<object>(delegate(object obj)
            {
                return _element.ComputedVisibility == UI.Visibility.Visible;
            }, null, false, timeout);


            // The message reports the original timeout rather than the remaining part.
            WaitSync.CheckResult(_waiter, string.Format("FrameworkElement does not exist in VisualTree after {0} msec", t), null);
        }

        /// <summary>
        /// Waits until the FrameworkElement.Visibility is Collapsed with the default timeout of 5000 ms.
        /// </summary>
        public void ForVisibleNot()
        {
            ForVisibleNot(_defaultTimeout);
        }
        /// <summary>
        /// Waits until the FrameworkElement.Visibility is Collapsed with the specified timeout value.
        /// </summary>
        /// <param name="timeout"></param>
        public void ForVisibleNot(int timeout)
        {
            int t = timeout;

            if (_element.IsProxy)
            {
                try
                {
                    Stopwatch s = new Stopwatch();
                    s.Start();
                    this.ForExists(timeout);
                    timeout -= (int)s.ElapsedMilliseconds;
                    s.Stop();
                }
                catch (TimeoutException)
                {
                    // if it does not exist, then it is definitely not visible
                    return;
                }
            }
            _waiter.For<object>(delegate(object obj)
            {
                try
                {
                    // A find failure during polling means the element is gone, which counts as not
                    // visible.
                    return _element.ComputedVisibility == UI.Visibility.Collapsed;
                }
                catch (FindElementException)
                {
                    return true;
                }
            }, null, false, timeout);


            WaitSync.CheckResult(_waiter, string.Format("FrameworkElement is still visible after {0} msec.", t), null);
        }

        /// <summary>
        /// Waits until the FrameworkElement exists in VisualTree with the default timeout of 5000 ms.
        /// </summary>
        public void ForExists()
        {
            ForExists(_defaultTimeout);
        }

        /// <summary>
        /// Waits until the FrameworkElement exists in VisualTree with the specified timeout value.
        /// </summary>
        public void ForExists(int timeout)
        {
            ForExistsInternal(timeout, false);
        }

        /// <summary>
        /// Waits until the FrameworkElement no longer exists in VisualTree with the default timeout of 5000 ms.
        /// </summary>
        public void ForExistsNot()
        {
            ForExistsNot(_defaultTimeout);
        }

        /// <summary>
        /// Waits until the FrameworkElement no longer exists in VisualTree with the specified timeout value.
        /// </summary>
        public void ForExistsNot(int timeout)
        {
            ForExistsInternal(timeout, true);
        }


        private void ForExistsInternal(int timeout, bool invertCondition)
        {
            if (_element.IsProxy)
            {
                // The find is re-run until the element appears, or until it disappears when the
                // condition is inverted.
                _waiter.For<VisualFindInfo>(WaitForExistsByFindInfo, _element.FindInfo, invertCondition,
                    timeout, WaitResultType.ElementNotFound);
                WaitSync.CheckResult(_waiter, string.Format("FrameworkElement does not exist in VisualTree after {0} msec", timeout), null);
                // The element was a proxy; assign it the reference of the element that was found
                if (!invertCondition)
                {
                    // The search runs once more, and the proxy is bound to the real element so
                    // later calls act on it.
                    FrameworkElement realItem = _element.FindInfo.Find.ByExpression(_element.FindInfo.Expression);
                    _element.AssignReference(new AutomationReference(realItem));
                }
            }
            else
            {
                // A non-proxy element already has a reference, so it is taken to exist without
                // checking.
                if (!invertCondition)
                {
                    // If invertCondition is false, then the element exists and no need to wait for anything
                    return;
                }
                _waiter.For<object>(WaitForExistsByReference, _element.Reference, invertCondition,
                    timeout);
                WaitSync.CheckResult(_waiter, string.Format("FrameworkElement does not exist in VisualTree after {0} msec", timeout), null);
            }
        }
        /// <summary>
        /// Waits for a Predicate	 function to evaluate to true. This is very helpful functions for 
        /// custom wait condition logic.
        /// </summary>
        /// <param name="predicate">Predicate&lt;Control&gt; - predicate to evaluate on the Control as a parameter</param>
        /// <param name="timeout">int - timeout in milliseconds for the Predicate function to return true, otherwise a TimeoutError exception will be thrown</param>
        /// <param name="onErrorMessage">What to include as message with the exception when it throws. If null, a default message is set</param>
        public void For(Predicate<FrameworkElement> predicate, int timeout, string onErrorMessage)
        {
            _waiter.For<FrameworkElement>(predicate, _element, false, timeout);
            WaitSync.CheckResult(_waiter, onErrorMessage, null);
        }

        /// <summary>
        /// Waits for a Predicate function to evaluate to true. This is very helpful functions for 
        /// custom wait condition logic.
        /// </summary>
        /// <param name="predicate">Predicate&lt;Control&gt; - predicate to evaluate on the Control as a parameter</param>
        public void For(Predicate<FrameworkElement> predicate)
        {
            For(predicate, _defaultTimeout, "Custom Predicate");
        }

        /// <summary>
        /// Waits for a Predicate function to evaluate to true. This is very helpful functions for 
        /// custom wait condition logic.
        /// </summary>
        /// <param name="predicate">Predicate&lt;Control&gt; - predicate to evaluate on the Control as a parameter</param>
        /// <param name="onErrorMessage">What to include as message with the exception when it throws. If null, a default message is set</param>
        public void For(Predicate<FrameworkElement> predicate, string onErrorMessage)
        {
            For(predicate, _defaultTimeout, onErrorMessage);
        }

        /// <summary>
        /// Waits until the FrameworkElement is no longer changing position with the default timeout of 5000 ms.
        /// </summary>
        /// <param name="motionCheckInterval">How long to wait in between checks</param>
        public void ForNoMotion(int motionCheckInterval)
        {
            ForNoMotion(motionCheckInterval, _defaultTimeout);
        }
        /// <summary>
        /// Waits until the FrameworkElement is no longer changing position with the specified timeout value.
        /// </summary>
        /// <param name="motionCheckInterval">How long to wait in between checks</param>
        /// <param name="timeout">Total time to wait</param>
        public void ForNoMotion(int motionCheckInterval, int timeout)
        {
            ForNoMotion(0, motionCheckInterval, timeout);
        }
        /// <summary>
        /// Waits until the FrameworkElement is no longer changing position with the specified timeout value.
        /// </summary>
        /// <param name="initialWait">Wait this long before the first check</param>
        /// <param name="motionCheckInterval">How long to wait in between checks</param>
        /// <param name="timeout">Total time to wait</param>
        public void ForNoMotion(int initialWait, int motionCheckInterval, int timeout)
        {
            Stopwatch s = new Stopwatch();
            s.Start();
            // Visibility is awaited first, and its time is subtracted from the total budget.
            this.ForVisible(timeout);
            timeout -= (int)s.ElapsedMilliseconds;
            s.Stop();
            s = null;

            RectangleF originalRect = _element.GetRectangle();
            // The initial wait is clamped so it cannot exceed what remains of the budget.
            if (initialWait > timeout)
                initialWait = timeout;

            Thread.Sleep(initialWait);
            int totalWaitTime = initialWait;
            int waitProbablyFor = motionCheckInterval;
            while (totalWaitTime < timeout)
            {
                // The last interval is shortened to end exactly at the timeout. For example, with
                // a timeout of 1000, an interval of 300 and a start at 0, the checks come at 300,
                // 600, 900 and 1000.
                if ((totalWaitTime + waitProbablyFor) > timeout)
                    waitProbablyFor = timeout - totalWaitTime;
                Thread.Sleep(waitProbablyFor);
                RectangleF current = _element.GetRectangle();
                // Two identical rectangles on successive checks count as settled.
                if (originalRect == current)
                    return;

                originalRect = current;

                // update our initial Wait
                totalWaitTime += waitProbablyFor;
            }
            throw new TimeoutException("Timed-out waiting for the object to stop moving.");
        }

        private bool WaitForExistsByReference(object reference)
        {
            AutomationReference r = (AutomationReference)reference;
            // The reference path and the application state are brought up to date before each
            // lookup, so stale data does not report existence.
            r.EnsureReferencePath();
            _element.Application.EnsureStateIsCurrent();
            FrameworkElement e = _element.Application.Find.ByReference(r, false);
            return e != null;
        }


        private bool WaitForExistsByFindInfo(VisualFindInfo findInfo)
        {
            VisualFindInfo f = findInfo;
            // The root is refreshed on every poll, so newly added elements become visible to the
            // find.
            findInfo.Find.RefreshRoot();
            FrameworkElement e = findInfo.Find.ByExpression(f.Expression);
            return e != null;
        }

        #endregion Methods 

        #region Properties 

        /// <summary>
        /// Gets/Sets the default wait timeout for all 'For...' methods of the Wait class. The default is 5000 (msec)
        /// </summary>
        public int Timeout
        {
            get { return _defaultTimeout; }
            set { _defaultTimeout = value; }
        }



        #endregion Properties
    }
}
