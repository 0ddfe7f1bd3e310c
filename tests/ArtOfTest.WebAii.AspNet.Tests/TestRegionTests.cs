using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using ArtOfTest.WebAii.AspNet.WebControls;
using Xunit;

namespace ArtOfTest.WebAii.AspNet.Tests
{
    public class TestRegionTests
    {
        private static string Render(TestRegion region)
        {
            region.Controls.Add(new Literal { Text = "content" });
            var text = new StringWriter();
            region.RenderControl(new HtmlTextWriter(text));
            return text.ToString().Replace("\r\n", "\n");
        }

        [Fact]
        public void EnabledRegion_IsWrappedInMarkers_WithoutThePanelDiv()
        {
            Assert.Equal("<!--testregion id=\"login\" -->\ncontent<!--/testregion-->\n", Render(new TestRegion { ID = "login" }));
        }

        [Fact]
        public void DisabledRegion_WritesOnlyTheContent()
        {
            Assert.Equal("content", Render(new TestRegion { ID = "login", RegionsEnabled = false }));
        }
    }
}
