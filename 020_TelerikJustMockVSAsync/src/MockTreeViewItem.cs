/*
 * A tree node for one mocked method, holding its display label, its argument matchers and the
 * invocations recorded against it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.VS.Async
{
    internal class MockTreeViewItem : TreeViewItem
    {
        private MethodMock methodInfo;
        private readonly ObservableCollection<DebugWindow.MockInvocationItem> invocations = new ObservableCollection<DebugWindow.MockInvocationItem>();
        private ObservableCollection<DebugWindow.MockArgumentMatcherItem> argumentMatchers = new ObservableCollection<DebugWindow.MockArgumentMatcherItem>();

        internal MockTreeViewItem(MethodMock methodInfo, Matcher[] argumentMatchers)
        {
            this.methodInfo = methodInfo;
            // The label uses the declaring type's name up to its first comma, so "Ns.Foo, Asm"
            // with method Bar reads "Mock (Ns.Foo.Bar)".
            this.Text = string.Format("Mock ({0}.{1})", methodInfo.DeclaringType.EscapedStringValue.Split(new [] { "," }, StringSplitOptions.RemoveEmptyEntries)[0], methodInfo.Name);
            if (argumentMatchers != null && argumentMatchers.Length > 0)
            {
                // Matchers are titled from 1 in array order; a null or empty array leaves the
                // collection empty. The invocations collection is never replaced, and this is the
                // only place the matcher collection is.
                this.argumentMatchers = new ObservableCollection<DebugWindow.MockArgumentMatcherItem>(
                    this.argumentMatchers.Concat(argumentMatchers.Select((matcher, index) => new DebugWindow.MockArgumentMatcherItem { Title = "Argument " + (index + 1).ToString(), Value = matcher })));
            }
        }

        public MethodMock MethodInfo { get { return this.methodInfo; } }

        public ObservableCollection<DebugWindow.MockInvocationItem> Invocations { get { return this.invocations; } }
        public ObservableCollection<DebugWindow.MockArgumentMatcherItem> ArgumentMatchers { get { return this.argumentMatchers; } }
    }
}
