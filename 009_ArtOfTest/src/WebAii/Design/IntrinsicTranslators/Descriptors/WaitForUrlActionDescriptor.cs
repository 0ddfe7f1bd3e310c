using System;
using System.CodeDom;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Threading;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Step that waits until the browser's address contains Url (without case), for at most Timeout milliseconds.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class WaitForUrlActionDescriptor : HtmlActionDescriptor
    {
        private string _url;
        private int _timeout = 10000;

        public WaitForUrlActionDescriptor()
        {
        }

        [DataMember(Name = "Url")]
        [Category("Behavior")]
        [Description("The address (or a part of it) to wait for.")]
        [PrimaryProperty]
        public string Url
        {
            get { return _url; }
            set { _url = value; OnPropertyChanged("Url"); }
        }

        [DataMember(Name = "Timeout")]
        [Category("Behavior")]
        [Description("Time to wait in milli-seconds.")]
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; OnPropertyChanged("Timeout"); }
        }

        public override void Execute(Browser browser)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Matches(browser.Url, _url))
            {
                if (watch.ElapsedMilliseconds >= _timeout)
                    throw new TimeoutException(string.Format("Timed out after {0} msec. waiting for the url '{1}'; the browser is at '{2}'.", _timeout, _url, browser.Url));
                Thread.Sleep(100);
            }
        }

        internal static bool Matches(string actual, string expected)
        {
            return actual != null && actual.IndexOf(expected ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Emits the same wait: a loop that checks the address, throws past the timeout and sleeps 100 msec. between
        /// checks.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            string watchName = GetNumberedVariableName("urlWatch");
            var watch = new CodeVariableReferenceExpression(watchName);
            var init = new CodeVariableDeclarationStatement(typeof(Stopwatch), watchName,
                new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Stopwatch)), "StartNew"));
            var notThere = new CodeBinaryOperatorExpression(
                new CodeMethodInvokeExpression(new CodeSnippetExpression("ActiveBrowser.Url"), "IndexOf",
                    new CodePrimitiveExpression(_url ?? string.Empty),
                    new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(StringComparison)), "OrdinalIgnoreCase")),
                CodeBinaryOperatorType.LessThan, new CodePrimitiveExpression(0));
            var sleep = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Thread)), "Sleep", new CodePrimitiveExpression(100)));
            var timedOut = new CodeConditionStatement(
                new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(watch, "ElapsedMilliseconds"),
                    CodeBinaryOperatorType.GreaterThanOrEqual, new CodePrimitiveExpression((long)_timeout)),
                new CodeThrowExceptionStatement(new CodeObjectCreateExpression(typeof(TimeoutException),
                    new CodePrimitiveExpression(string.Format("Timed out after {0} msec. waiting for the url '{1}'.", _timeout, _url)))));
            TestMethod.Statements.Add(new CodeIterationStatement(init, notThere, sleep, timedOut));
        }

        public override string FriendlyDescription
        {
            get { return string.Format("Wait for the url '{0}'", _url); }
        }

        public override bool DontUseDomState
        {
            get { return true; }
        }
    }
}
