using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;
using Xunit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Tests
{
    // The importer walks the body, pushing each element as it enters it and popping it as it leaves; these
    // tests enter the elements on the way to one and evaluate its properties as the importer does.
    public class StyleEvaluatorTests
    {
        private readonly StyleEvaluator evaluator;
        private readonly IDocument dom;

        public StyleEvaluatorTests()
            : this(false)
        {
        }

        private StyleEvaluatorTests(bool useDefaultStylesheet)
        {
            this.dom = new HtmlParser().ParseDom(
                "<style>" +
                "p.note { color: #336699; font-size: 12pt } td { border: 1px solid black; padding: 2px 4px } " +
                "p { font-weight: normal; margin-left: 10px } .strong { font-weight: bold } p.em { font-weight: lighter } " +
                "div > p { text-align: center } div p { text-indent: 1in } em { font-style: italic !important; text-decoration: none }" +
                "</style>" +
                "<p class=\"note\" style=\"color: red\">a<span>b</span></p>" +
                "<table><tr><td>c</td></tr></table>" +
                "<div><p class=\"strong em\">d</p><blockquote><p align=\"Right\" style=\"font-size: 200%; line-height: 1.5em; width: 50%\">e<em style=\"font-style: normal\">f</em></p></blockquote></div>",
                new HtmlParserMessageCollection());
            this.evaluator = new StyleEvaluator(useDefaultStylesheet);
            foreach (INode style in this.dom.GetElementsByTagName("style").Children())
            {
                foreach (RuleSet ruleSet in Parser.ParseStyleNodeValue(style.FirstChild.NodeValue))
                {
                    this.evaluator.RegisterRuleSet(ruleSet);
                }
            }
        }

        private INode Element(string tag, int index = 0)
        {
            return this.dom.GetElementsByTagName(tag).Item(index);
        }

        private void Enter(INode node)
        {
            List<INode> path = new List<INode>();
            for (INode n = node; n != null && n.NodeName != "html"; n = n.ParentNode)
            {
                path.Insert(0, n);
            }

            foreach (INode n in path)
            {
                this.evaluator.PushNewNodeBegin(n);
                this.evaluator.PushNodeStyle(n);
            }
        }

        private PropertyEvaluationResult Evaluate(INode node, string property, bool inheriting = true)
        {
            PropertyEvaluationResult result;
            Assert.True(this.evaluator.EvaluatePropertyValue(node, property, inheriting, out result), property);
            return result;
        }

        [Fact]
        public void ParagraphAndCellTakeTheirRulesFromTheStyleSheet()
        {
            INode paragraph = this.Element("p");
            this.Enter(paragraph);

            // The style attribute wins over the rule; the rest of the rule stays.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((System.Drawing.Color)this.Evaluate(paragraph, "color").Value).ToArgb());
            Assert.Equal(16.0, this.Evaluate(paragraph, "font-size").ValueAsDouble, 6);
            Assert.Equal(Unit.PT, this.Evaluate(paragraph, "font-size").Unit);
            Assert.Equal(10.0, this.Evaluate(paragraph, "margin-left", false).ValueAsDouble);

            this.evaluator.Pop();
            this.evaluator.Pop();

            INode cell = this.Element("td");
            this.Enter(cell);
            Assert.Equal(1.0, this.Evaluate(cell, "border-left-width", false).ValueAsDouble);
            Assert.Equal("solid", this.Evaluate(cell, "border-top-style", false).Value);
            Assert.Equal(System.Drawing.Color.Black, this.Evaluate(cell, "border-bottom-color", false).Value);
            Assert.Equal(2, this.Evaluate(cell, "padding-top", false).ValueAsInt);
            Assert.Equal(4, this.Evaluate(cell, "padding-left", false).ValueAsInt);
        }

        [Fact]
        public void InheritingPropertiesComeFromAncestorsOthersDoNot()
        {
            INode span = this.Element("span");
            this.Enter(span);

            Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((System.Drawing.Color)this.Evaluate(span, "color").Value).ToArgb());

            PropertyEvaluationResult result;
            Assert.False(this.evaluator.EvaluatePropertyValue(span, "margin-left", false, out result));
            Assert.False(this.evaluator.EvaluatePropertyValue(span, "font-family", true, out result));
        }

        [Fact]
        public void DefaultStyleSheetGivesTheFontWhenAskedFor()
        {
            StyleEvaluatorTests withDefaults = new StyleEvaluatorTests(true);
            INode span = withDefaults.Element("span");
            withDefaults.Enter(span);

            Assert.Equal("Times New Roman", withDefaults.Evaluate(span, "font-family").Value);
            Assert.Equal(16.0, withDefaults.Evaluate(span, "font-size").ValueAsDouble, 6);
        }

        [Fact]
        public void MoreSpecificRuleWinsThenTheLaterOne()
        {
            INode paragraph = this.Element("p", 1);
            this.Enter(paragraph);

            // p.em (specificity 11) wins over .strong (10) and p (1).
            Assert.Equal("lighter", this.Evaluate(paragraph, "font-weight").Value);
        }

        [Fact]
        public void ImporterPropertiesGiveWayToTheStyleSheet()
        {
            INode paragraph = this.Element("p", 2);
            this.Enter(paragraph);
            INode em = this.Element("em");
            this.evaluator.PushNewNodeBegin(em);
            ElementStyleBag bag = new ElementStyleBag(em);
            bag.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-weight", 700));
            bag.AddPropertyDeclaration(new StyleClassPropertyDeclaration("text-decoration", "underline"));
            this.evaluator.PushStyleNodeValue(bag);
            this.evaluator.PushNodeStyle(em);

            Assert.Equal(700, this.Evaluate(em, "font-weight", false).Value);
            // The style sheet wins over what the importer gives the element, which keeps what the sheet leaves.
            Assert.Equal("none", this.Evaluate(em, "text-decoration-underline", false).Value);
            // The rule's !important wins over the element's own style attribute.
            Assert.Equal("italic", this.Evaluate(em, "font-style", false).Value);
        }

        [Fact]
        public void ChildSelectorNeedsTheParentDescendantSelectorAnyAncestor()
        {
            INode direct = this.Element("p", 1);
            this.Enter(direct);
            Assert.Equal("center", this.Evaluate(direct, "text-align", false).Value);
            Assert.Equal(96.0, this.Evaluate(direct, "text-indent", false).ValueAsDouble);
            this.evaluator.Pop();

            INode nested = this.Element("p", 2);
            this.Enter(nested);
            PropertyEvaluationResult result;
            Assert.False(this.evaluator.EvaluatePropertyValue(nested, "text-align", false, out result));
            Assert.Equal(96.0, this.Evaluate(nested, "text-indent", false).ValueAsDouble);
            Assert.Equal("right", this.Evaluate(nested, "align", false).Value);
        }

        [Fact]
        public void RelativeSizesFollowTheParentAndPercentagesAreFractions()
        {
            INode nested = this.Element("p", 2);
            this.Enter(nested);

            // 200% of the medium size; line-height in em stays a factor.
            Assert.Equal(32.0, this.Evaluate(nested, "font-size").ValueAsDouble, 6);
            PropertyEvaluationResult lineHeight = this.Evaluate(nested, "line-height", false);
            Assert.Equal(1.5, lineHeight.ValueAsDouble);
            Assert.Equal(Unit.EM, lineHeight.Unit);

            PropertyEvaluationResult width;
            Assert.True(this.evaluator.EvaluateNumericPropertyValue(nested, "width", 1, false, out width));
            Assert.Equal(0.5, width.ValueAsDouble);
            Assert.Equal(Unit.Percent, width.Unit);
            Assert.False(this.evaluator.EvaluateNumericPropertyValue(nested, "align", 1, false, out width));
        }

        [Theory]
        [InlineData("margin: 1px", 1, 1, 1, 1)]
        [InlineData("margin: 1px 2px", 1, 2, 1, 2)]
        [InlineData("margin: 1px 2px 3px", 1, 2, 3, 2)]
        [InlineData("margin: 1px 2px 3px 4px", 1, 2, 3, 4)]
        [InlineData("margin: 1px 2px 3px 4px; margin-left: 9px", 1, 2, 3, 9)]
        [InlineData("margin-left: 9px !important; margin: 1px", 1, 1, 1, 9)]
        public void BoxShorthandSetsTheSides(string css, int top, int right, int bottom, int left)
        {
            CssDeclarationCollection declarations = new CssDeclarationCollection(Parser.ParseDeclarations(css));

            int[] sides = new[] { "top", "right", "bottom", "left" }.Select(side =>
            {
                PropertyEvaluationResult result;
                Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "margin-" + side, out result));
                return result.ValueAsInt;
            }).ToArray();
            Assert.Equal(new[] { top, right, bottom, left }, sides);
        }

        [Fact]
        public void FontShorthandSetsItsParts()
        {
            CssDeclarationCollection declarations = new CssDeclarationCollection(Parser.ParseDeclarations("font: italic bold 12px/1.5 Arial; text-decoration: underline line-through; background: #fff url(x.png)"));

            PropertyEvaluationResult result;
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "font-style", out result));
            Assert.Equal("italic", result.Value);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "font-weight", out result));
            Assert.Equal("bold", result.Value);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "font-size", out result));
            Assert.Equal(12.0, result.ValueAsDouble);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "line-height", out result));
            Assert.Equal(1.5, result.ValueAsDouble);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "font-family", out result));
            Assert.Equal("Arial", result.Value);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "text-decoration-strikethrough", out result));
            Assert.Equal("line-through", result.Value);
            Assert.True(this.evaluator.EvaluatePropertyValue(declarations, "background-color", out result));
            Assert.Equal(System.Drawing.Color.White.ToArgb(), ((System.Drawing.Color)result.Value).ToArgb());
        }
    }
}
