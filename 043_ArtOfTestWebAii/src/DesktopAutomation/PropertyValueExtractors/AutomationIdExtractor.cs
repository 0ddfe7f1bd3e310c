/*
 * Reports an element's AutomationId unchanged under the property name "AutomationId" for
 * name-based lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class AutomationIdExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "AutomationId";

        public string ExtractValue(DesktopElement element) => element.AutomationId;
    }
}
