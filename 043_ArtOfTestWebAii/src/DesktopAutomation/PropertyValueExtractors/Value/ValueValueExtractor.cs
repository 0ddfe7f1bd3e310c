using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Value
{
    /// <summary>
    /// Reports the value pattern text as the element holds it, case included.
    /// </summary>
    internal class ValueValueExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Value.Value";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopValuePattern(element);
            return pattern.Value.ToString();
        }
    }
}
