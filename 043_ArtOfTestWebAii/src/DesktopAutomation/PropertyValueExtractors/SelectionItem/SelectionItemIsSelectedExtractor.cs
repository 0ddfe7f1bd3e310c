/*
 * Reports whether the element is selected, with the nonzero native flag turned into a lowercased
 * "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.SelectionItem
{
    internal class SelectionItemIsSelectedExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "SelectionItem.IsSelected";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopSelectionItemPattern(element);
            return pattern.IsSelected.ToString().ToLower();
        }
    }
}
