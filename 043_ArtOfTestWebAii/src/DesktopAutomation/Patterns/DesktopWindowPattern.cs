/*
 * Exposes an element's UI Automation window pattern. Flag properties turn the native integers into
 * bools, and the visual and interaction states are read from current values. Minimize, Maximize,
 * Restore and Close issue the native calls. The wait methods poll the state properties through
 * DesktopWait.For, and the static imports let the visual-state constants be used unqualified.
 */
using Interop.UIAutomationClient;
using static Interop.UIAutomationClient.WindowVisualState;
using static Interop.UIAutomationClient.WindowInteractionState;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
        public class DesktopWindowPattern : DesktopPattern
        {
                private IUIAutomationWindowPattern pattern;

                public DesktopWindowPattern(DesktopElement element) : base(element)
                {
                        pattern = GetNativePattern<IUIAutomationWindowPattern>((int)UIA_PatternIds.UIA_WindowPatternId);
                }
                public bool IsModal
                {
                        get
                        {
                                // A nonzero native value means true; IsTopmost, CanMinimize and
                                // CanMaximize use the same conversion.
                                return pattern.CurrentIsModal != 0;
                        }
                }

                public bool IsTopmost
                {
                        get
                        {
                                return pattern.CurrentIsTopmost != 0;
                        }
                }

                public bool CanMinimize
                {
                        get
                        {
                                return pattern.CurrentCanMinimize != 0;
                        }
                }

                public bool CanMaximize
                {
                        get
                        {
                                return pattern.CurrentCanMaximize != 0;
                        }
                }

                public bool IsMinimized
                {
                        get
                        {
                                // Compares the current state with the minimized constant;
                                // IsMaximized does the same for maximized, so a window in the
                                // normal state reads false for both.
                                return pattern.CurrentWindowVisualState == WindowVisualState_Minimized;
                        }
                }

                public bool IsMaximized
                {
                        get
                        {
                                return pattern.CurrentWindowVisualState == WindowVisualState_Maximized;
                        }
                }

                public WindowVisualState WindowVisualState
                {
                        get
                        {
                                return (WindowVisualState)pattern.CurrentWindowVisualState;
                        }
                }

                public bool WaitForWindowVisualState(WindowVisualState state, int delay, int timeout)
                {
                        // The lambda reads the WindowVisualState property on each evaluation, so
                        // every poll asks the native pattern again instead of reusing a captured
                        // value.
                        return DesktopWait.For(() => state == WindowVisualState, delay, timeout);
                }

                public WindowInteractionState WindowInteractionState
                {
                        get
                        {
                                return (WindowInteractionState)pattern.CurrentWindowInteractionState;
                        }
                }

                public bool WaitForWindowInteractionState(WindowInteractionState state, int delay, int timeout)
                {
                        return DesktopWait.For(() => state == WindowInteractionState, delay, timeout);
                }

                public void Minimize()
                {
                        // Only requests the change; follow it with WaitForWindowVisualState to
                        // wait until the state is reached.
                        pattern.SetWindowVisualState(WindowVisualState_Minimized);
                }

                public void Maximize()
                {
                        pattern.SetWindowVisualState(WindowVisualState_Maximized);
                }

                public void Restore()
                {
                        pattern.SetWindowVisualState(WindowVisualState_Normal);
                }

                public void Close()
                {
                        pattern.Close();
                }

                public void WaitForInputIdle(int timeout)
                {
                        // Passes timeout to the native WaitForInputIdle; that call's result is not
                        // returned to the caller.
                        pattern.WaitForInputIdle(timeout);
                }
        }
}
