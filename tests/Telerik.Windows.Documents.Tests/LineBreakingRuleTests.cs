using Telerik.Windows.Documents.Model;
using Xunit;

namespace Telerik.Windows.Documents.Tests
{
    public class LineBreakingRuleTests
    {
        [Fact]
        public void RuleWithNoCharactersSetMatchesNoCharacter()
        {
            Assert.False(new LineBreakingRule().CharacterSatisfiesRule('a'));
        }
    }
}
