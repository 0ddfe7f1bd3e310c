namespace Telerik.Windows.Controls.RibbonView.Shell
{
    using System.Windows;

    /// <summary>
    /// The ribbon window's non-client area settings (caption height, resize borders, glass frame):
    /// WPF's own window chrome, under the name the ribbon window's resources use.
    /// </summary>
    public class WindowChrome : System.Windows.Shell.WindowChrome
    {
        protected override Freezable CreateInstanceCore()
        {
            return new WindowChrome();
        }
    }

    /// <summary>
    /// The window commands the ribbon window's caption buttons and system menu run: WPF's system commands.
    /// </summary>
    public static class SystemCommands
    {
        public static System.Windows.Input.RoutedCommand MinimizeWindowCommand
        {
            get { return System.Windows.SystemCommands.MinimizeWindowCommand; }
        }

        public static System.Windows.Input.RoutedCommand MaximizeWindowCommand
        {
            get { return System.Windows.SystemCommands.MaximizeWindowCommand; }
        }

        public static System.Windows.Input.RoutedCommand RestoreWindowCommand
        {
            get { return System.Windows.SystemCommands.RestoreWindowCommand; }
        }

        public static System.Windows.Input.RoutedCommand CloseWindowCommand
        {
            get { return System.Windows.SystemCommands.CloseWindowCommand; }
        }

        public static System.Windows.Input.RoutedCommand ShowSystemMenuCommand
        {
            get { return System.Windows.SystemCommands.ShowSystemMenuCommand; }
        }

        public static void MinimizeWindow(Window window)
        {
            System.Windows.SystemCommands.MinimizeWindow(window);
        }

        public static void MaximizeWindow(Window window)
        {
            System.Windows.SystemCommands.MaximizeWindow(window);
        }

        public static void RestoreWindow(Window window)
        {
            System.Windows.SystemCommands.RestoreWindow(window);
        }

        public static void CloseWindow(Window window)
        {
            System.Windows.SystemCommands.CloseWindow(window);
        }

        public static void ShowSystemMenu(Window window, Point screenLocation)
        {
            System.Windows.SystemCommands.ShowSystemMenu(window, screenLocation);
        }
    }

    /// <summary>
    /// The system settings the ribbon window picks its chrome and template by. WPF reads them afresh
    /// when the system reports a change, so there is nothing to re-read here.
    /// </summary>
    public class SystemParameters2
    {
        private static readonly SystemParameters2 current = new SystemParameters2();

        public static SystemParameters2 Current
        {
            get { return current; }
        }

        public bool IsGlassEnabled
        {
            get { return SystemParameters.IsGlassEnabled; }
        }

        public string UxThemeName
        {
            get { return SystemParameters.UxThemeName; }
        }

        public double WindowCaptionHeight
        {
            get { return SystemParameters.WindowCaptionHeight; }
        }

        public void ReinitializeParameters()
        {
        }
    }

    /// <summary>
    /// The name of the Windows theme in use (Aero, Luna, Classic...).
    /// </summary>
    internal class SystemThemeControl
    {
        public string Theme
        {
            get { return SystemParameters.UxThemeName; }
        }
    }
}
