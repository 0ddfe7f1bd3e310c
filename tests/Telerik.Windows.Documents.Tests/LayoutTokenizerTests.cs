using System.Linq;
using Telerik.Windows.Documents.Utils;
using Xunit;

namespace Telerik.Windows.Documents.Tests
{
    public class LayoutTokenizerTests
    {
        [Fact]
        public void ZeroWidthSpaceIsItsOwnLayoutWord()
        {
            var words = LayoutTokenizer.GetLayoutWordsFromText("a\u200Bb", null);

            Assert.Equal(new[] { "a", "\u200B", "b" }, words.Select(w => w.Word).ToArray());
        }
    }
}
