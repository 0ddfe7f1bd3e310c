using ArtOfTest.WebAii.Chromium.Tests;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// One headless Chromium, and with it one settings store (the registry in the fixture's
    /// temporary folder), for all the tests of this assembly, which run one after the other.
    /// </summary>
    [CollectionDefinition("Chromium")]
    public class ChromiumCollection : ICollectionFixture<ChromiumFixture>
    {
    }
}
