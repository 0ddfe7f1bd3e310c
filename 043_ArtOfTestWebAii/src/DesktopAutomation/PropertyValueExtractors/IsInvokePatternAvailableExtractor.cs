/*
 * Reads a value straight from the native element by numeric property id rather than through a
 * DesktopElement property. Convert.ToBoolean turns it into a bool, which is reported under
 * "IsInvokePatternAvailable" as "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class IsInvokePatternAvailableExtractor : IPropertyValueExtractor
    {
        private const int IsInvokePatternAvailablePropertyId = 30031;

        public string PropertyName => "IsInvokePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(
                element.NativeElement.GetCurrentPropertyValue(IsInvokePatternAvailablePropertyId)).ToString().ToLower();
        }
    }
}
