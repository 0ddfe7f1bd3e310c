/*
 * Wraps an element's native expand/collapse pattern so callers can read its state and expand or
 * collapse it. The constructor fetches the pattern once, and each member forwards to it, reading
 * the live state on every call.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopExpandCollapsePattern : DesktopPattern
    {
        private Interop.UIAutomationClient.IUIAutomationExpandCollapsePattern nativePattern;

        public DesktopExpandCollapsePattern(DesktopElement element) : base(element)
        {
            nativePattern = GetNativePattern<Interop.UIAutomationClient.IUIAutomationExpandCollapsePattern>(
                (int)Interop.UIAutomationClient.UIA_PatternIds.UIA_ExpandCollapsePatternId);
        }

        /// <summary>
        /// True only for the Collapsed state; any other state, including expanded, reads false.
        /// </summary>
        public bool IsCollapsed
        {
            get { return nativePattern.CurrentExpandCollapseState == Interop.UIAutomationClient.ExpandCollapseState.ExpandCollapseState_Collapsed; }
        }

        public Interop.UIAutomationClient.ExpandCollapseState ExpandCollapseState
        {
            get { return nativePattern.CurrentExpandCollapseState; }
        }

        public void Expand()
        {
            this.nativePattern.Expand();
        }

        public void Collapse()
        {
            this.nativePattern.Collapse();
        }
    }
}
