using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ArtOfTest.Common.Tests
{
    // The framework's HTML element, tree builder, clause and crawler live in the framework core, which
    // is not built yet. These are the smallest implementations of the library's abstract members
    // that let its own parser, tree builder, find expressions and crawler run.

    public class TestElement : ITargetElement
    {
        private readonly List<ITargetElement> _children = new List<ITargetElement>();
        private ITargetElement _parent;
        private int _depth;

        public TestElement(ParsedElement parsedElement) { ParsedElement = parsedElement; }

        public ParsedElement ParsedElement { get; private set; }
        public string TagName { get { return ParsedElement.TagName; } }
        public string this[string attribute] { get { return ParsedElement.Attributes[attribute]; } }

        public bool Match(IFindExpression findExpr) { return findExpr.Match(this); }
        public void SetDepth(int depth) { _depth = depth; }
        public int Depth { get { return _depth; } }
        public void AddChildNode(ITargetElement child) { _children.Add(child); child.SetParent(this); }
        public void SetClosingTag(ITargetElement closingElement) { }
        public ITargetElement[] GetChildren() { return _children.ToArray(); }
        public ITargetElement GetParent() { return _parent; }
        public ITargetElement GetHostParent() { return null; }
        public void SetParent(ITargetElement parent) { _parent = parent; }
        public bool IsTestRegion { get { return false; } }
        public void Refresh() { }
        public int GetUniqueHashCode() { return GetHashCode(); }
        public IAutomationHost Host { get { return null; } }
        public Rectangle GetRectangle() { return Rectangle.Empty; }
        public TechnologyType TechnologyType { get { return TechnologyType.Html; } }
        public Bitmap Capture() { return null; }
        public ElementImage CaptureImage() { return null; }
        public string GetStringPresentation() { return ParsedElement.ToString(); }
        public override string ToString() { return ParsedElement.ToString(); }
    }

    public class TestTreeBuilder : BaseTreeBuilder<TestElement>
    {
        public override TestElement CreateNewElement(ParsedElement parsedElement, IAutomationHost host) { return new TestElement(parsedElement); }
        public override void TestRegionDetected(TestElement regionElement) { }
    }

    // A clause "name=value" on a tag's attribute ("tagname" names the tag), compared as its
    // compare type says.
    public class AttributeClause : FindClause
    {
        public AttributeClause(string clause) : base(clause) { }

        public override void OnParsed() { }

        public override bool Match(ITargetElement element, ITargetElement startElement) { return Match(element); }

        public override bool Match(ITargetElement element)
        {
            if (element.ParsedElement.ParsingType != ParsedElementType.Markup)
            {
                return false;
            }
            string actual = ExtractValue(Name, element);
            switch (CompareType)
            {
                case FindCompareType.Exists: return actual != null;
                case FindCompareType.Missing: return actual == null;
                case FindCompareType.Contains: return actual != null && actual.Contains(Value);
                case FindCompareType.StartsWith: return actual != null && actual.StartsWith(Value);
                case FindCompareType.EndsWith: return actual != null && actual.EndsWith(Value);
                default: return actual == Value;
            }
        }

        public override string ExtractValue(string searchType, ITargetElement element)
        {
            return searchType == "tagname" ? element.ParsedElement.TagName : element.ParsedElement.Attributes[searchType];
        }
    }

    public class AttributeFindExpression : FindExpression<AttributeClause>
    {
        public AttributeFindExpression(params string[] clauses) : base(clauses) { }

        public override Type SupportedSearchType { get { return typeof(TestElement); } }

        public override void AddClause(string clause) { FindClauses.Add(new AttributeClause(clause)); }
    }

    public class TestCrawler : TreeCrawler<TestElement, AttributeFindExpression, AttributeClause>
    {
        public override TestElement FindUsingHierarchicalClause(TestElement startNode, AttributeClause clause) { throw new NotSupportedException(); }
        public override IEnumerable<TestElement> FindAllUsingHierarchicalClause(TestElement startNode, AttributeClause clause) { throw new NotSupportedException(); }
        internal override TestElement FindUsingHierarchicalClause(TestElement startNode, AttributeClause clause, bool includeRoot) { throw new NotSupportedException(); }
        internal override IEnumerable<TestElement> FindAllUsingHierarchicalClause(TestElement startNode, AttributeClause clause, bool includeRoot) { throw new NotSupportedException(); }
        internal override string GenerateExpressionPath(TestElement node, TestElement relativeTo) { throw new NotSupportedException(); }
    }
}
