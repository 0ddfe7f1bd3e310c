using System.Drawing;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Xunit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Tests
{
    public class CssTests
    {
        [Fact]
        public void CommentsAtRulesAndUnsupportedSelectorsAreSkipped()
        {
            RuleSet[] rules = Parser.ParseStyleNodeValue(
                "<!-- /* header */ @import url(a.css); @media print { p { color: red } } " +
                "a[href] { color: blue } h1.title, ul > li { margin: 0 } -->").ToArray();

            Selector[] selectors = rules.Single().Selectors.ToArray();
            Assert.Equal(2, selectors.Length);
            Assert.Equal("h1", selectors[0].SelectorParts.Single().ElementName);
            Assert.Equal("title", selectors[0].SelectorParts.Single().Class);
            SelectorPart list = selectors[1].SelectorParts.Single();
            Assert.Equal("ul", list.ElementName);
            Assert.Equal("li", list.Child.ElementName);
        }

        [Fact]
        public void DescendantSelectorHasOnePartALevel()
        {
            Selector selector = Parser.ParseStyleNodeValue("table td.first { padding: 2px }").Single().Selectors.Single();

            Assert.Equal(new[] { "table", "td" }, selector.SelectorParts.Select(p => p.ElementName));
            Assert.Null(selector.SelectorParts[0].Child);
        }

        [Fact]
        public void TermsKeepTheirKindsUnitsAndSeparators()
        {
            Declaration declaration = Parser.ParseDeclarations("font: italic 12.5pt 'Times New Roman', serif").Single();

            PropertyValue[] terms = declaration.Expression.PropertyValues.ToArray();
            Assert.Equal(new[] { PropertyValueType.Ident, PropertyValueType.Number, PropertyValueType.String, PropertyValueType.Ident }, terms.Select(t => t.Type).ToArray());
            Assert.Equal("12.5", terms[1].Value);
            Assert.Equal(Unit.PT, terms[1].Unit);
            Assert.Equal("italic 12.5pt \"Times New Roman\", serif", declaration.Expression.ToString());
        }

        [Theory]
        [InlineData("50%", Unit.Percent)]
        [InlineData("2em", Unit.EM)]
        [InlineData("-1.5cm", Unit.CM)]
        [InlineData("3mm", Unit.MM)]
        [InlineData("1in", Unit.IN)]
        public void NumbersTakeTheirUnits(string text, Unit unit)
        {
            PropertyValue term = Parser.ParseDeclarations("width: " + text).Single().Expression.PropertyValues.Single();

            Assert.Equal(PropertyValueType.Number, term.Type);
            Assert.Equal(unit, term.Unit);
        }

        [Theory]
        [InlineData("#f00", 255, 0, 0)]
        [InlineData("#336699", 0x33, 0x66, 0x99)]
        [InlineData("rgb(0, 128, 255)", 0, 128, 255)]
        [InlineData("rgb(100%, 0%, 50%)", 255, 0, 128)]
        [InlineData("Navy", 0, 0, 128)]
        public void ColoursAreRead(string text, int r, int g, int b)
        {
            Color color = Parser.ParseDeclarations("color: " + text).Single().Expression.PropertyValues.Single().ToColor();

            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), color.ToArgb());
        }

        [Fact]
        public void FontColourAttributeIsReadAsTheImporterSetsIt()
        {
            PropertyValue color = new PropertyValue();
            color.Value = "#00ff00";
            color.Type = PropertyValueType.Hex;

            Assert.Equal(Color.Lime.ToArgb(), color.ToColor().ToArgb());
            Assert.True(new PropertyValue { Value = "nocolour" }.ToColor().IsEmpty);
        }

        [Fact]
        public void DeclarationsWithoutNameOrValueAreDropped()
        {
            Declaration[] declarations = Parser.ParseDeclarations("color:; : red; margin-left: 4px;; COLOR: Blue").ToArray();

            Assert.Equal(new[] { "margin-left", "color" }, declarations.Select(d => d.Name));
        }
    }
}
