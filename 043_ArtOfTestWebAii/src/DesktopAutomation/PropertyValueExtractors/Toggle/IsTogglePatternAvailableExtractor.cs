/*
 * Reads the toggle-pattern availability property directly and lowercases the Convert.ToBoolean
 * result to "true" or "false", without building a wrapper.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Toggle
{
    internal class IsTogglePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsTogglePatternAvailable";
        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsTogglePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}
