/*
 * Reads the selection-item availability property directly and lowercases the Convert.ToBoolean
 * result to "true" or "false", without building a wrapper.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.SelectionItem
{
    internal class IsSelectionItemPatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsSelectionItemPatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsSelectionItemPatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}
