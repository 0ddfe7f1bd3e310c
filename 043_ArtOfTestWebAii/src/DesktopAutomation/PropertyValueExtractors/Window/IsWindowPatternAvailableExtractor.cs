/*
 * Reads a value from the native element by numeric property id rather than through a
 * DesktopElement property. Convert.ToBoolean turns it into a bool, which is reported under
 * "IsWindowPatternAvailable" as "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{

    internal class IsWindowPatternAvailableExtractor : IPropertyValueExtractor
    {
        private const int IsWindowPatternAvailablePropertyId = 30044;

        public string PropertyName => "IsWindowPatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(
                element.NativeElement.GetCurrentPropertyValue(IsWindowPatternAvailablePropertyId)).ToString().ToLower();
        }
    }
}
