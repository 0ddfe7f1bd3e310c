using System;
using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Synchronization
{
    /// <summary>
    /// Waits on one element (Element.Wait): for it to exist in the DOM, for a condition on it,
    /// or for it to be visible. Each check reads the element again from the browser.
    /// </summary>
    public class Wait
    {
        private readonly Element _element;
        private readonly int _checkInterval;

        /// <summary>
        /// The default timeout of the waits that take none (HtmlWait reads it).
        /// </summary>
        protected internal int _timeout;

        /// <summary>
        /// The synchronous waiter that the control waits (HtmlWait and its extensions) poll through.
        /// </summary>
        internal ArtOfTest.Common.WaitSync _syncWait;

        public Wait(Element element, int checkInterval)
        {
            _element = element;
            _checkInterval = checkInterval;
            _timeout = Timeout;
            _syncWait = new ArtOfTest.Common.WaitSync(_timeout, checkInterval);
        }

        public int Timeout
        {
            get
            {
                return _element.OwnerBrowser == null || _element.OwnerBrowser.Manager == null
                    ? 10000
                    : _element.OwnerBrowser.Manager.Settings.ElementWaitTimeout;
            }
        }

        public void ForExists()
        {
            ForExists(Timeout);
        }

        /// <summary>
        /// Waits until the element's find expression matches in the DOM (a proxy element becomes
        /// a real one).
        /// </summary>
        public void ForExists(int timeout)
        {
            ForExists(timeout, true);
        }

        /// <summary>
        /// Waits for the element to exist; HtmlWait overrides this to refresh its control as well.
        /// </summary>
        protected virtual void ForExists(int timeout, bool refreshElement)
        {
            ForCondition(e => { e.Refresh(true); return !e.IsProxy; }, false, timeout);
        }

        public void ForVisible()
        {
            ForVisible(Timeout);
        }

        /// <summary>
        /// Waits until the element's computed display and visibility show it.
        /// </summary>
        public void ForVisible(int timeout)
        {
            ForCondition(e =>
            {
                string display = e.OwnerBrowser.Actions.GetComputedStyle(e, "display");
                string visibility = e.OwnerBrowser.Actions.GetComputedStyle(e, "visibility");
                return display != "none" && visibility != "hidden";
            }, false, timeout);
        }

        public void ForCondition(Func<Element, bool> condition, int timeout)
        {
            ForCondition(condition, false, timeout);
        }

        /// <summary>
        /// Checks the condition every check interval until it holds (or, inverted, fails);
        /// throws TimeoutException after the timeout.
        /// </summary>
        public void ForCondition(Func<Element, bool> condition, bool invertCondition, int timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                bool met;
                try
                {
                    met = condition(_element) != invertCondition;
                }
                catch (Exception)
                {
                    met = false;
                }
                if (met)
                {
                    return;
                }
                if (watch.ElapsedMilliseconds >= timeout)
                {
                    // A proxy element is known only by its find expression.
                    object target = _element.IsProxy ? (object)_element.FindExpressionUsed : _element;
                    throw new TimeoutException(string.Format("Wait for condition on '{0}' timed out after {1} ms.", target, timeout));
                }
                Thread.Sleep(_checkInterval);
            }
        }
    }
}
