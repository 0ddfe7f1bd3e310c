/*
 * Reports an element's HelpText string unchanged under the property name "HelpText" for name-based
 * lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class HelpTextExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "HelpText";

        public string ExtractValue(DesktopElement element) => element.HelpText;
    }
}
