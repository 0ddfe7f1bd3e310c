using System.Windows;

namespace Telerik.TestStudio.Scheduling.LogReader
{
    /// <summary>
    /// The log reader's program (its application definition was not among the files): it shows the main window, a
    /// RadWindow, which opens in a window of its own; the program ends when that window closes.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
