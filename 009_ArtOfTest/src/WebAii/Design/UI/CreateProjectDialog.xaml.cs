/*
 * Dialog content that collects a new project's name and parent folder and checks them when OK is
 * pressed. Init seeds the two text boxes, and the browse button can replace the location.
 * OnPrePrompt validates the input and, if it passes, stores the combined path for the caller to
 * read from SelectedPath.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;

using Forms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for CreateProjectDialog.xaml
    /// </summary>
    internal partial class CreateProjectDialog : UserControl, IModalUIContent
    {
        #region Fields

        /// <summary>
        /// Set only by a successful OK in OnPrePrompt. Until then it is null, and a failed or
        /// cancelled attempt leaves the earlier value unchanged.
        /// </summary>
        private string _selectedPath;

        #endregion Fields

        #region Constructors

        public CreateProjectDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Writes straight into the text boxes. The user can edit both values before confirming.
        /// </summary>
        public void Init(string defaultPath, string defaultName)
        {
            NewProjName.Text = defaultName;
            LocationPath.Text = defaultPath;
        }

        #endregion Methods

        #region Properties

        public string SelectedPath
        {
            get
            {
                return _selectedPath;
            }
        }

        #endregion

        #region IModalUIContent Members

        /// <summary>
        /// Only the OK button is validated. Each failed check shows an error and returns true,
        /// while accepted input or any other button returns false.
        /// </summary>
        public bool OnPrePrompt(Forms.DialogResult prompt)
        {
            if (prompt == Forms.DialogResult.OK)
            {
                // The name is trimmed and then checked in order: is it empty, and is it a valid
                // file name. The file-name validator supplies its own message through outMsg.
                string projName = NewProjName.Text.Trim();
                string outMsg = string.Empty;
                if (string.IsNullOrEmpty(projName))
                {
                    MessageBoxes.ShowErrorDialog("Please specify a project name.");
                    return true;
                }

                else if (!FileBasedNode.IsValidFileName(projName, out outMsg))
                {
                    MessageBoxes.ShowErrorDialog(outMsg);
                    return true;
                }

                // Path and Location
                string path = LocationPath.Text.Trim();
                // Whitespace-only text is rejected here, because it has already been trimmed.
                if (string.IsNullOrEmpty(path))
                {
                    MessageBoxes.ShowErrorDialog("Please select location.");
                    return true;
                }

                try
                {
                    // Joins the trimmed location and name; for example, "C:\Work" and "Demo" give
                    // "C:\Work\Demo". If Path.Combine throws on malformed path text, the message
                    // is shown and _selectedPath is left untouched.
                    _selectedPath = Path.Combine(path, projName);
                }
                catch (Exception ex)
                {
                    MessageBoxes.ShowErrorDialog("Unable to save the project. Error: " + ex.Message);
                    return true;
                }

                return false;
            }
            else
            {
                return false;
            }

        }

        public void OnPostPrompt(Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "New Project"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion IModalUIContent Members

        #region Event Handlers

        /// <summary>
        /// On OK, copies the chosen folder into the location box. It then focuses the box and puts
        /// the caret at the end of the text so the path is ready to edit.
        /// </summary>
        private void BrowserButton_Click(object sender, RoutedEventArgs e)
        {
            Forms.FolderBrowserDialog browserdialog = new Forms.FolderBrowserDialog();
            if (browserdialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LocationPath.Text = browserdialog.SelectedPath;
                LocationPath.Focus();
                LocationPath.CaretIndex = LocationPath.Text.Length;
            }
        }

        #endregion Event Handlers
    }
}
