using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base of the generated containers of a XAML (WPF or Silverlight) window: gets its elements
    /// through the window's VisualFind, by XAML find expression.
    /// </summary>
    public abstract class XamlElementContainer : ElementContainer<FrameworkElement, XamlFindExpression>
    {
        /// <summary>
        /// Pause between two searches while waiting for an element.
        /// </summary>
        private const int RetryInterval = 250;

        private VisualFind find;

        public XamlElementContainer(VisualFind find)
        {
            this.find = find;
        }

        public VisualFind Find
        {
            get { return find; }
        }

        public override FrameworkElement Get(XamlFindExpression expr)
        {
            return this.Get(expr, true, find.OwnerApp.Manager.Settings.ElementWaitTimeout);
        }

        /// <summary>
        /// Searches the visual trees, reading them again between tries while waiting; throws when
        /// the element is still missing.
        /// </summary>
        protected override FrameworkElement GetElement(XamlFindExpression expr, bool waitOnElement, int timeout)
        {
            if (waitOnElement)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (find.ByExpression(expr) == null && watch.ElapsedMilliseconds < timeout)
                {
                    Thread.Sleep(RetryInterval);
                    find.RefreshRoot();
                }
            }
            return find.ByExpressionReturnOrThrow(expr);
        }

        public FrameworkElement Get(params string[] clauses)
        {
            return this.Get(new XamlFindExpression(clauses));
        }

        public TControl Get<TControl>(XamlFindExpression expr)
            where TControl : FrameworkElement
        {
            return this.Get(expr).As<TControl>();
        }

        public TControl Get<TControl>(params string[] clauses)
            where TControl : FrameworkElement
        {
            return this.Get<TControl>(new XamlFindExpression(clauses));
        }
    }
}
