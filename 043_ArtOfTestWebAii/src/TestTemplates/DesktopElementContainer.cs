/*
 * Base for containers that find desktop elements through a DesktopFind given at construction and
 * hand them back either as raw DesktopElement objects or converted to typed DesktopControl
 * classes. The single-argument Get sets the wait timeout, and the generic overloads turn clauses
 * or expressions into controls.
 */
using ArtOfTest.WebAii.DesktopAutomation;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;

namespace ArtOfTest.WebAii.TestTemplates
{
    public abstract class DesktopElementContainer
        : ElementContainer<DesktopElement, DesktopFindExpression>
    {
        private bool _ensureClickable = true;
        private DesktopFind find;

        public DesktopElementContainer(DesktopFind find)
        {
            this.find = find;
        }

        public override DesktopElement Get(DesktopFindExpression expr)
        {
            // Waits on the element, taking the timeout from the settings of the Manager that owns
            // the find's host, so find must not be null here.
            return this.Get(expr, true, find.OwnerHost.Manager.Settings.ElementWaitTimeout);
        }

        protected override DesktopElement GetElement(DesktopFindExpression expr, bool waitOnElement, int timeout)
        {
            return find.ByExpression(expr, 50, 3, 250);
        }

        public TControl Get<TControl>(DesktopFindExpression expr, bool waitOnElement, int timeout)
            where TControl: DesktopControl, new()
        {
            return this.Get(expr, waitOnElement, timeout).As<TControl>();
        }

        public TControl Get<TControl>(DesktopFindExpression expr)
            where TControl: DesktopControl, new()
        {
            return this.Get(expr).As<TControl>();
        }

        public TControl Get<TControl>(params string[] clauses)
            where TControl: DesktopControl, new()
        {
            // The clauses become one expression, so this overload uses the settings timeout from
            // the single-argument Get.
            return this.Get<TControl>(new DesktopFindExpression(clauses));
        }

        public bool EnsureClickable
        {
            get { return _ensureClickable; }
            set { _ensureClickable = value; }
        }

        public DesktopFind Find
        {
            get { return find; }
        }
    }
}
