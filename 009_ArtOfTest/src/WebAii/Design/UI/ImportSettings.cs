// ImportSettings is declared in no file of the first commit (neither code nor page): written from its caller, the project
// explorer's Import Settings command, which shows it over a chosen settings file (*.aiis) and takes the settings it read.
using System.Windows.Controls;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using Forms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The settings read from a settings file, which the import dialog offers.
    /// </summary>
    internal class ImportSettingsViewModel
    {
        public ImportSettingsViewModel(string settingsFile)
        {
            SettingsFile = settingsFile;
            UserSettings = new FileHandler<UserSettings>().LoadFromDisk(settingsFile, true);
        }

        public string SettingsFile { get; private set; }

        /// <summary>
        /// The settings the file holds (null when it can't be read, or when the dialog closed other than by Import).
        /// </summary>
        public UserSettings UserSettings { get; set; }
    }

    /// <summary>
    /// The dialog that imports the settings of another project's settings file: it names the file, and Import is
    /// enabled when the file could be read.
    /// </summary>
    internal class ImportSettings : UserControl, IModalUIContent
    {
        public ImportSettings(string settingsFile)
        {
            ViewModel = new ImportSettingsViewModel(settingsFile);
            Content = new TextBlock
            {
                Margin = new System.Windows.Thickness(10),
                TextWrapping = System.Windows.TextWrapping.Wrap,
                Text = ViewModel.UserSettings != null
                    ? string.Format("Import the settings of '{0}' into the project?", settingsFile)
                    : string.Format("The settings file '{0}' can't be read.", settingsFile)
            };
        }

        public ImportSettingsViewModel ViewModel { get; private set; }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public bool OnPrePrompt(Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(Forms.DialogResult prompt, bool closeCancelled)
        {
            if (prompt != Forms.DialogResult.OK)
            {
                ViewModel.UserSettings = null;
            }
        }

        public string Title
        {
            get { return "Import Settings"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public Forms.DialogResult[] GetButtons()
        {
            return new[] { Forms.DialogResult.Cancel, Forms.DialogResult.OK };
        }

        public string OverrideButtonText(Forms.DialogResult button)
        {
            return button == Forms.DialogResult.OK ? "Import" : null;
        }

        public void InitializeButtonStates()
        {
            ButtonStateChanged?.Invoke(this, new ButtonStateChangedEventArgs(Forms.DialogResult.OK, ViewModel.UserSettings != null));
        }
    }
}
