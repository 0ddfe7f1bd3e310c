using System;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
    /// <summary>
    /// Desktop window control that requires both the UI Automation window and transform patterns,
    /// so every member below can rely on them being present.
    /// </summary>
    public class DesktopWindow : DesktopControl
    {
        DesktopWindowPattern windowPattern;
        DesktopTransformPattern transformPattern;

        /// <summary>
        /// The patterns are validated before they are wrapped, so an element without window or
        /// transform support fails here rather than on a later call.
        /// </summary>
        protected override void InitControl(DesktopElement element)
        {
            // All windows must support these pattern            
            ValidatePatternAvailable(Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsWindowPatternAvailablePropertyId, "WindowPattern");
            ValidatePatternAvailable(Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsTransformPatternAvailablePropertyId, "TransformPattern");

            windowPattern = new DesktopWindowPattern(element);
            transformPattern = new DesktopTransformPattern(element);
        }

        public string Name 
        { 
            get
            {
                // Null-conditional, so a control with no element yields a null name instead of
                // throwing.
                return this.element?.Name;
            }        
        }

        public IntPtr Handle
        {
            get
            {
                // Unlike Name, this dereferences the element directly and throws if there is none.
                return this.element.NativeElement.CurrentNativeWindowHandle;
            }
        }

        public bool IsModal
        {
            get
            {
                return windowPattern.IsModal;
            }
        }

        public bool IsTopmost
        {
            get
            {
                return windowPattern.IsTopmost;
            }
        }

        public bool CanMinimize
        {
            get
            {
                return windowPattern.CanMinimize;
            }
        }

        public bool CanMaximize
        {
            get
            {
                return windowPattern.CanMaximize;
            }
        }

        public bool IsMinimized
        {
            get
            {
                return windowPattern.IsMinimized;
            }
        }

        public bool IsMaximized
        {
            get
            {
                return windowPattern.IsMaximized;
            }
        }

        public bool CanMove
        {
            get
            {
                return transformPattern.CanMove;
            }
        }

        public bool CanResize
        {
            get
            {
                return transformPattern.CanResize;
            }
        }

        public void Minimize() => windowPattern.Minimize();

        public void Maximize() => windowPattern.Maximize();

        public void Restore() => windowPattern.Restore();

        public void Close() => windowPattern.Close();

        /// <summary>
        /// Waits for the window to become idle for input. This method is only useful for windows that are
        /// newly opened for the first time and are still loading their contents.
        /// </summary>
        /// <param name="timeout">Time limit in milliseconds</param>
        public void WaitForInputIdle(int timeout) => windowPattern.WaitForInputIdle(timeout);

        /// <summary>
        /// Waits until the window reaches the specified interaction state.
        /// </summary>
        /// <returns>
        /// true when the window reaches the specified state, and false when the time limit is reached
        /// </returns>
        public bool WaitForWindowInteractionState(
            WindowInteractionState state,
            int delay = 100,
            int timeout = 300
            ) => windowPattern.WaitForWindowInteractionState(state, delay, timeout);

        /// <summary>
        /// Waits until the window reaches the specified visual state.
        /// </summary>
        /// <returns>
        /// true when the window reaches the specified state, and false when the time limit is reached
        /// </returns>
        public bool WaitForWindowVisualState(
            WindowVisualState state,
            int delay = 100,
            int timeout = 300
            ) => windowPattern.WaitForWindowVisualState(state, delay, timeout);

        /// <summary>
        /// Succeeds only when CanMove is true; callers should check it first.
        /// </summary>
        public void Move(double x, double y) => transformPattern.Move(x, y);

        /// <summary>
        /// Succeeds only when CanResize is true; callers should check it first.
        /// </summary>
        public void Resize(double width, double height) => transformPattern.Resize(width, height);

    
    }
}
