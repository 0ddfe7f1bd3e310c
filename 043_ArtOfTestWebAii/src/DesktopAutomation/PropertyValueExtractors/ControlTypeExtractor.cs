/*
 * Reports the ToString text of an element's ControlType under "ControlType". ControlTypeName is
 * reported by a separate extractor.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class ControlTypeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "ControlType";

        public string ExtractValue(DesktopElement element) => element.ControlType.ToString();
    }
}
