// The IDE's own settings (AppSettings, declared in no file of the first commit): written from its caller, the standalone
// IDE's main window, which shows the quick start dialog on a new project until the user ticks it off. They hold for the
// IDE's run.
namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Settings of the standalone IDE itself (not of a project).
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Whether the quick start dialog is shown when a project is created (on until the user turns it off).
        /// </summary>
        public bool ShowQuickStartOnCreateNew { get; set; } = true;
    }
}
