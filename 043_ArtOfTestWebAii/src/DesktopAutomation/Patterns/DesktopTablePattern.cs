/*
 * Wraps an element's native table pattern. It gives the row-or-column-major order, and it gives
 * the row and column headers both as DesktopElement arrays and as text. The text methods build on
 * the array methods, which go through the base class's array helper.
 */
using System;
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopTablePattern : DesktopPattern
    {
        private Interop.UIAutomationClient.IUIAutomationTablePattern pattern;

        public DesktopTablePattern(DesktopElement element) : base(element)
        {
            pattern = this.GetNativePattern<Interop.UIAutomationClient.IUIAutomationTablePattern>((int)Interop.UIAutomationClient.UIA_PatternIds.UIA_TablePatternId);
        }

        public Interop.UIAutomationClient.RowOrColumnMajor RowOrColumnMajor => pattern.CurrentRowOrColumnMajor;

        /// <summary>
        /// One line per header, quoted name then localized control type; no headers gives an empty
        /// string.
        /// </summary>
        public string GetTextOfColumnHeaders()
        {
            var fmt = GetColumnHeaders().Select(h => $"\"{h.Name}\" {h.LocalizedControlType}");
            return String.Join(Environment.NewLine, fmt);
        }

        /// <summary>
        /// Null header entries are skipped, and a null native array gives an empty array.
        /// </summary>
        public DesktopElement[] GetColumnHeaders()
        {
            var nativeHeaders = pattern.GetCurrentColumnHeaders();
            return EnumNativeArray(nativeHeaders).ToArray();
        }

        public DesktopElement[] GetRowHeaders()
        {
            var nativeHeaders = pattern.GetCurrentRowHeaders();
            return EnumNativeArray(nativeHeaders).ToArray();
        }

        public string GetTextOfRowHeaders()
        {
            var fmt = GetRowHeaders().Select(h => $"\"{h.Name}\" {h.LocalizedControlType}");
            return String.Join(Environment.NewLine, fmt);
        }
    }
}
