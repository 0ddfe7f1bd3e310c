/*
 * Reads the legacy accessibility availability property directly rather than through a wrapper, and
 * lowercases the Convert.ToBoolean result to "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.LegacyIAccessible
{
    internal class IsLegacyIAccessiblePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsLegacyIAccessiblePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsLegacyIAccessiblePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}
