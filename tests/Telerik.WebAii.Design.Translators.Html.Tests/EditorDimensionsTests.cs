using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Editor;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The editor's dimensions verification (the step its height quick task makes) on a page whose editor is a
    /// div of class reWrapper, 300 by 200 pixels, with a client object that $find answers.
    /// </summary>
    [Collection("Chromium")]
    public class EditorDimensionsTests
    {
        private const string Page =
            "<html><body style='margin:0'>" +
            "<div id='RadEditor1' class='RadEditor reWrapper' style='width:300px;height:200px'></div>" +
            "<script>" +
            "var clients = { RadEditor1: { get_element: function () { return document.getElementById('RadEditor1'); } } };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public EditorDimensionsTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("editor.html", Page));
        }

        [Theory]
        [InlineData(EditorDimensionType.Width, 300, true)]
        [InlineData(EditorDimensionType.Height, 200, true)]
        [InlineData(EditorDimensionType.Height, 300, false)]
        public void The_dimensions_verification_compares_the_dimension_its_type_names(EditorDimensionType dimension, int expected, bool passes)
        {
            Element editor = _chromium.Browser.Find.ById("RadEditor1");
            var verification = new EditorDimensionsVerificationDescriptor(editor, dimension, expected) { CompareType = NumberCompareType.Equals };
            var store = new DescriptorValueStore();

            verification.ExtractData(_chromium.Browser, store);

            Assert.Equal(passes, verification.Verify(store).Passed);
        }
    }
}
