/*
 * Reports whether the element supports the expand/collapse pattern by reading the availability
 * property. The boxed value goes through Convert.ToBoolean and lowercasing, giving "true" or
 * "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.ExpandCollapse
{
    internal class IsExpandCollapsePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsExpandCollapsePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsExpandCollapsePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}
