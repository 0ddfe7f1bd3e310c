using System.Windows;

namespace Telerik.TestStudio.Scheduling.Setup
{
    /// <summary>
    /// The setup wizard's program (its application definition was not among the files): it opens the host window,
    /// which shows the wizard's main window.
    /// </summary>
    public partial class App : Application
    {
    }
}
