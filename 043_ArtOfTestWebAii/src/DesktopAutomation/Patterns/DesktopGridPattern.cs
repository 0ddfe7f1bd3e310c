/*
 * Exposes an element's native grid pattern as live row and column counts, and lets callers fetch a
 * single cell as a DesktopElement.
 */
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopGridPattern : DesktopPattern
    {
        private IUIAutomationGridPattern pattern;

        public DesktopGridPattern(DesktopElement element) : base(element)
        {
            pattern = GetNativePattern<IUIAutomationGridPattern>((int)UIA_PatternIds.UIA_GridPatternId);
        }

        public int RowCount => pattern.CurrentRowCount;

        public int ColumnCount => pattern.CurrentColumnCount;

        /// <summary>
        /// Returns null when the native grid has no item there; otherwise the cell shares this
        /// element's host.
        /// </summary>
        public DesktopElement GetCellElement(int row, int column)
        {
            var nativeItem = pattern.GetItem(row, column);
            if (nativeItem == null) return null;
            return new DesktopElement(nativeItem, element.Host);
        }
    }
}
