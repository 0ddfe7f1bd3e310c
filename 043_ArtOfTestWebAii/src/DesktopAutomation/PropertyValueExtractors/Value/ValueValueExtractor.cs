using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Value
{
    /// <summary>
    /// Reports the value pattern text lowercased, so "Hello" is recorded as "hello".
    /// </summary>
    internal class ValueValueExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Value.Value";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopValuePattern(element);
            return pattern.Value.ToString().ToLower();
        }
    }
}
