/*
 * Wraps an element's native invoke pattern. Construction throws if the element lacks it, and
 * Invoke forwards straight to the native call, so any failure surfaces from there.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopInvokePattern : DesktopPattern
    {
        Interop.UIAutomationClient.IUIAutomationInvokePattern nativePattern;

        public DesktopInvokePattern(DesktopElement element) : base(element)
        {
            this.nativePattern = this.GetNativePattern<Interop.UIAutomationClient.IUIAutomationInvokePattern>(
                (int)Interop.UIAutomationClient.UIA_PatternIds.UIA_InvokePatternId);
        }

        public void Invoke()
        {
            this.nativePattern.Invoke();
        }
    }
}
