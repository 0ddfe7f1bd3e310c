using System;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.TestAttributes
{
    /// <summary>
    /// Names an element for a test: [Find("key", "clause", ...)] on a test method or class; the
    /// test reads it through Manager.Elements by its key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class FindAttribute : Attribute
    {
        public FindAttribute(string key, params string[] clauses)
        {
            Key = key;
            Expression = new HtmlFindExpression(clauses);
        }

        public string Key { get; private set; }

        public HtmlFindExpression Expression { get; private set; }

        /// <summary>
        /// True when it was set on the test class (kept for all its methods).
        /// </summary>
        internal bool IsGlobal { get; set; }
    }
}
