using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The HTML find logic settings page (IdentificationViewModel): a name the user adds to the scheme's list is an
    /// attribute to find elements by, except "innertext", which finds them by their text. The page's view is WPF, which
    /// doesn't run here, so the page's model is made without it and its add command run as the view's Enter runs it.
    /// </summary>
    public class IdentificationSettingsTests
    {
        // Job: the user adds "innertext" to the list; an element with no id is then found by its text.
        [Fact]
        public void Adding_innertext_finds_an_element_by_its_text()
        {
            var list = new IdentificationDescriptorList { new HtmlIdentificationDescriptor("id", false) };
            var page = (IdentificationViewModel)FormatterServices.GetUninitializedObject(typeof(IdentificationViewModel));
            page.TagList = list;
            page.AddTagText = "innertext";

            page.AddTagCommand.Execute(null);

            var scheme = new IdentificationOptionsScheme(IdentificationOptionsScheme.DefaultIdentificationSchemeName, TechnologyType.Html);
            scheme.IdentificationsPerTag.Add(IdentificationOptionsScheme.DefaultIdentificationName, list);
            var generator = new HtmlFindExpressionGenerator { Scheme = scheme };

            Assert.Equal(2, list.Count);
            Assert.Equal("TextContent=~2 items,tagname=div",
                ((HtmlFindExpression)generator.BuildFindExpression(IntrinsicTranslatorsTests.Parse("<div>2 items</div>"))).StringRepresentation);
        }
    }
}
