/*
 * Wraps an element's native range-value pattern. Each property reads the live native value, and
 * SetValue forwards the number unchanged, leaving any range checks to the native side.
 * Construction throws InvalidElementException when the element lacks the pattern.
 */
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopRangeValuePattern : DesktopPattern
    {
        private IUIAutomationRangeValuePattern pattern;

        public DesktopRangeValuePattern(DesktopElement element) : base(element)
        {
            pattern = GetNativePattern<IUIAutomationRangeValuePattern>((int)UIA_PatternIds.UIA_RangeValuePatternId);
        }

        public double IsReadOnly => pattern.CurrentIsReadOnly;

        public double SmallChange => pattern.CurrentSmallChange;

        public double LargeChange => pattern.CurrentLargeChange;

        public double Value => pattern.CurrentValue;

        public double Minimum => pattern.CurrentMinimum;

        public double Maximum => pattern.CurrentMaximum;

        public void SetValue(double value)
        {
            pattern.SetValue(value);
        }
    }
}
