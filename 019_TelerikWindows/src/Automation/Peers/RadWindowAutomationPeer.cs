using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a RadWindow to UI automation as a window named by its header, which a client can close or set to a visual state.
    /// </summary>
    public class RadWindowAutomationPeer : FrameworkElementAutomationPeer, IWindowProvider
    {
        public RadWindowAutomationPeer(RadWindow owner)
            : base(owner)
        {
        }

        private RadWindow Window
        {
            get { return (RadWindow)this.Owner; }
        }

        bool IWindowProvider.IsModal
        {
            get { return false; }
        }

        bool IWindowProvider.IsTopmost
        {
            get { return this.Window.IsTopmost; }
        }

        bool IWindowProvider.Maximizable
        {
            get { return this.Window.ResizeMode == ResizeMode.CanResize || this.Window.ResizeMode == ResizeMode.CanResizeWithGrip; }
        }

        bool IWindowProvider.Minimizable
        {
            get { return this.Window.ResizeMode != ResizeMode.NoResize; }
        }

        WindowInteractionState IWindowProvider.InteractionState
        {
            get { return WindowInteractionState.Running; }
        }

        WindowVisualState IWindowProvider.VisualState
        {
            get
            {
                switch (this.Window.WindowState)
                {
                    case WindowState.Maximized:
                        return WindowVisualState.Maximized;
                    case WindowState.Minimized:
                        return WindowVisualState.Minimized;
                    default:
                        return WindowVisualState.Normal;
                }
            }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.Window ? this : base.GetPattern(patternInterface);
        }

        void IWindowProvider.Close()
        {
            this.Window.Close();
        }

        void IWindowProvider.SetVisualState(WindowVisualState state)
        {
            this.Window.WindowState = state == WindowVisualState.Maximized ? WindowState.Maximized : (state == WindowVisualState.Minimized ? WindowState.Minimized : WindowState.Normal);
        }

        bool IWindowProvider.WaitForInputIdle(int milliseconds)
        {
            return true;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Window;
        }

        protected override string GetClassNameCore()
        {
            return "RadWindow";
        }

        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (string.IsNullOrEmpty(name) && this.Window.Header != null)
            {
                name = this.Window.Header.ToString();
            }

            return name;
        }
    }
}
