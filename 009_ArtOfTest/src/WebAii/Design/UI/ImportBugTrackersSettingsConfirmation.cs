using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using UserControl = System.Windows.Controls.UserControl;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Asks whether the bug trackers set up for this user (named in the text) are to be imported into the project:
    /// Yes imports them, No keeps the project's own.
    /// </summary>
    internal class ImportBugTrackersSettingsConfirmation : UserControl, IModalUIContent
    {
        public ImportBugTrackersSettingsConfirmation(Dictionary<string, BugTrackerPersistableSettings> settings)
        {
            Content = new TextBlock
            {
                Margin = new Thickness(10),
                TextWrapping = TextWrapping.Wrap,
                Text = "Bug tracking is set up for your user account (" + string.Join(", ", settings.Keys.ToArray())
                    + ") but not for this project. Import these bug tracker settings into the project?"
            };
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public string Title
        {
            get { return "Import Bug Tracker Settings"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public DialogResult[] GetButtons()
        {
            return new[] { DialogResult.Yes, DialogResult.No };
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        public bool OnPrePrompt(DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        public void InitializeButtonStates()
        {
        }
    }
}
