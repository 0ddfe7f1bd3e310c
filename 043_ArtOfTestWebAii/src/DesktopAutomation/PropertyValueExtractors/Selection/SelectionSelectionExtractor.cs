/*
 * Returns the selected items one per line, quoted name then control type; an empty selection
 * yields an empty string.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Selection
{
    internal class SelectionSelectionExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Selection.Selection";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopSelectionPattern(element);
            return pattern.Selection;
        }
    }
}
