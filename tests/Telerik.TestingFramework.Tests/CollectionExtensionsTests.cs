using System.Collections.Generic;
using System.Linq;
using Telerik.TestingFramework.Extensions;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    public class CollectionExtensionsTests
    {
        [Fact]
        public void ItemsAreChunkedFilteredAndConverted()
        {
            var chunks = Enumerable.Range(1, 5).Split(2).Select(c => c.ToArray()).ToArray();
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } }, chunks);

            var words = new[] { "apple", "avocado", "banana", "blueberry", "cherry" };
            Assert.Equal(new[] { "apple", "banana", "cherry" }, words.Distinct(w => w[0]).ToArray());
            Assert.Equal(2, words.IndexOf(w => w.StartsWith("b")));
            Assert.Equal(-1, words.IndexOf(w => w.StartsWith("z")));
            Assert.Equal(new[] { 5, 7 }, new[] { "apple", "avocado" }.ConvertAll(w => w.Length));

            var list = new List<string> { "x" };
            Assert.Same(list, ((IEnumerable<string>)list).AsList());
            Assert.Equal(new Dictionary<string, int> { { "a", 1 } }, new[] { new KeyValuePair<string, int>("a", 1) }.AsDictionary());
        }

        [Fact]
        public void ValueItemsOnEitherSideOfTheDefaultAreFound()
        {
            Assert.Equal(-1, new[] { -3, -1, -2 }.MaxOrDefault(i => i));
            Assert.Equal(3, new[] { 5, 3, 4 }.MinOrDefault(i => i));
        }
    }
}
