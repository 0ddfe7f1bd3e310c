/*
 * Reports an element's ProcessId as its ToString text under the property name "ProcessId" for
 * lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class ProcessIdExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "ProcessId";

        public string ExtractValue(DesktopElement element) => element.ProcessId.ToString();
    }
}
