/*
 * Reports IsEnabled under "Enabled" as lowercase text, so true becomes "true" rather than "True".
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class EnabledExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Enabled";

        public string ExtractValue(DesktopElement element) => element.IsEnabled.ToString().ToLower();
    }
}
