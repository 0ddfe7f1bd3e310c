using System;
using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base of the generated pages: a page at its url whose elements are got through the browser's
    /// Find, by HTML find expression.
    /// </summary>
    public abstract class HtmlPage : ElementContainer<Element, HtmlFindExpression>
    {
        private readonly string url;
        private readonly Find find;

        public HtmlPage(string url, Find find)
        {
            this.url = url;
            this.find = find;
        }

        public override Element Get(HtmlFindExpression expr)
        {
            return this.Get(expr, true, find.AssociatedBrowser.Manager.Settings.ElementWaitTimeout);
        }

        /// <summary>
        /// Searches the page, reading its DOM again between tries while waiting; throws when the
        /// element is still missing.
        /// </summary>
        protected override Element GetElement(HtmlFindExpression expr, bool waitOnElement, int timeout)
        {
            Element element = find.ByExpression(expr);
            if (waitOnElement)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (element == null && watch.ElapsedMilliseconds < timeout)
                {
                    Thread.Sleep(find.AssociatedBrowser.Manager.Settings.WaitCheckInterval);
                    find.AssociatedBrowser.RefreshDomTree();
                    element = find.ByExpression(expr);
                }
            }
            if (element == null)
            {
                throw new InvalidOperationException(string.Format("No element of page '{0}' matches {1}. {2}", url, expr, find.LastSearchLog));
            }
            return element;
        }

        public TControl Get<TControl>(HtmlFindExpression expr)
            where TControl : Control, new()
        {
            return this.Get(expr).As<TControl>();
        }

        public TControl Get<TControl>(params string[] clauses)
            where TControl : Control, new()
        {
            return this.Get<TControl>(new HtmlFindExpression(clauses));
        }
    }
}
