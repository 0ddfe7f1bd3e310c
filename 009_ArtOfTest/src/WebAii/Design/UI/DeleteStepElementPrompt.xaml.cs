/*
 * Supplies the content of a Yes/No confirmation shown before an element is deleted, following the
 * modal prompt contract with a fixed title, no resizing and no check before closing. Its single
 * checkbox writes straight into the UserSettings instance passed to the constructor and sets
 * ShouldSaveSettings so that the host can persist the change.
 */
using System.Windows;
using System.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for DeleteStepElementPrompt.xaml
    /// </summary>
    public partial class DeleteStepElementPrompt : UserControl, IModalUIContent
    {
        private UserSettings settings;

        #region Public Methods
        public DeleteStepElementPrompt(UserSettings settings)
        {
            this.settings = settings;
            this.InitializeComponent();
        }

        /// <summary>
        /// IsChecked is null only for an indeterminate three-state box, and that case changes
        /// nothing, so ShouldSaveSettings stays false unless a definite value was written.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var cb = (CheckBox)sender;
            var v = cb.IsChecked;
            if (v.HasValue)
            {
                settings.SkipDeleteElementPrompt = cb.IsChecked.Value;
                this.ShouldSaveSettings = true;
            }
        }

        #region IModalUIContent Members

        public bool OnPrePrompt(DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Delete Element"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        /// <summary>
        /// No is listed before Yes, and OverrideButtonText gives matching captions for both and an
        /// empty string for any other result.
        /// </summary>
        public DialogResult[] GetButtons()
        {
            return new DialogResult[]{DialogResult.No, DialogResult.Yes };
        }

        public string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.Yes)
                return "Yes";
            else if (button == DialogResult.No)
                return "No";
            else
                return string.Empty;
        }

        public bool ShouldSaveSettings
        {
            get;
            private set;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates() { }
        

        #endregion

        #endregion
    }
}
