/*
 * Reports an element's LocalizedControlType string unchanged under the property name
 * "LocalizedControlType" for lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class LocalizedControlTypeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "LocalizedControlType";

        public string ExtractValue(DesktopElement element) => element.LocalizedControlType;
    }
}
