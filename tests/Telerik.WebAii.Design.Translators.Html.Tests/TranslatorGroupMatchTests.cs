using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.FileExplorer;
using Telerik.WebAii.Design.Translators.Html.PivotGrid;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The recorder's translation manager, over the groups the Loader created from the translators folder, matches a
    /// recorded element of a pivot grid and of a file explorer to their translators, in the groups of their folders.
    /// </summary>
    [Collection("Chromium")]
    public class TranslatorGroupMatchTests
    {
        private const string Markup =
            "<div id='grid' class='RadPivotGrid RadPivotGrid_Default'><span id='field' class='rpgFieldItem'>Country</span></div>" +
            "<div id='explorer' class='RadFileExplorer'><a id='item' class='rfeLink' href='#'>Images</a></div>";

        public TranslatorGroupMatchTests(TranslatorsFixture fixture)
        {
            // the fixture has loaded the translators folder, whose groups the manager takes
        }

        [Fact]
        public void The_manager_matches_a_pivot_grid_field_and_a_file_explorer_item_to_their_groups_translators()
        {
            TranslationManager manager = TranslationManager.CreateTranslationManager();
            Element form = new HtmlTreeBuilder().BuildDomTree("<form>" + Markup + "</form>");

            TranslatorMatch field = manager.MatchTranslator(ById(form, "field"), TranslatorSupportTypes.Action);
            TranslatorMatch item = manager.MatchTranslator(ById(form, "item"), TranslatorSupportTypes.Action);

            Assert.IsType<PivotGridFieldTranslator>(field.Translator);
            Assert.IsType<PivotGridTranslatorGroup>(field.Group);
            Assert.IsType<RadFileExplorerListViewItemTranslator>(item.Translator);
            Assert.IsType<FileExplorerTranslatorGroup>(item.Group);
        }

        private static Element ById(Element root, string id)
        {
            if (root.IdAttributeValue == id)
            {
                return root;
            }
            return root.GetChildren().Cast<Element>().Select(c => ById(c, id)).FirstOrDefault(e => e != null);
        }
    }
}
