/*
 * Returns the item's container as its quoted name followed by its localized control type, such as
 * "Colors" list.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.SelectionItem
{
    internal class SelectionItemSelectionContainerExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "SelectionItem.SelectionContainer";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopSelectionItemPattern(element);
            return pattern.SelectionContainerText;
        }
    }
}
