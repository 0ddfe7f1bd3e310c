/*
 * Reports an element's expand/collapse state as the enum member name; an element without the
 * pattern makes the wrapper constructor throw.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.ExpandCollapse
{
    internal class ExpandCollapseStateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "ExpandCollapse.ExpandCollapseState";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopExpandCollapsePattern(element);
            return pattern.ExpandCollapseState.ToString();
        }
    }
}
