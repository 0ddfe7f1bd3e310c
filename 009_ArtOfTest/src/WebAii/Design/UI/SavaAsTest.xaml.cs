/*
 * Supplies the content of a Save As prompt: a name box prefilled with the suggested name, Cancel
 * and OK buttons, and checks that run before the prompt closes. OnPrePrompt validates the name
 * against the folder and extension of the original path. OnPostPrompt copies the typed text into
 * NewName for the caller to read.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;


using ArtOfTest.Common.Design.UI;
using DialogResult = System.Windows.Forms.DialogResult;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for SavaAsTest.xaml
    /// </summary>
    public partial class SavaAsTest : UserControl, IModalUIContent
    {
        #region Public Methods
        public SavaAsTest(string newName, string originalPath)
        {
            InitializeComponent();
            textBoxNewName.Text = newName;
            this.originalPath = originalPath;
        }

        #region IModalUIContent Members

        string originalPath = string.Empty;
        
        public string NewName { get; set; }

        /// <summary>
        /// Returns true each time it has shown an error, and false for Cancel or when every check
        /// passes. The checks stop at the first failure and run in this order: empty name, invalid
        /// file name, existing file.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == DialogResult.Cancel)
                return false;

            string extension = Path.GetExtension(originalPath);
            string dir = Path.GetDirectoryName(originalPath);

            if (string.IsNullOrEmpty(textBoxNewName.Text))
            {
                MessageBoxes.ShowErrorDialog("Please specify a test name.");
                return true;
            }

            string error = string.Empty;
            if (!FileBasedNode.IsValidFileName(TestTypeSelector.GetFileNameWithExtension(textBoxNewName.Text),
                out error))
            {
                MessageBoxes.ShowErrorDialog(error);
                return true;
            }

            // Check if there is already a file like this
            if (File.Exists(Path.Combine(dir, textBoxNewName.Text + extension)))
            {
                MessageBoxes.ShowErrorDialog("A file with this name already exists in the project");
                return true;
            }

            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            // The text is copied whichever button closed the prompt, so NewName is set even after
            // Cancel.
            NewName = textBoxNewName.Text;
        }

        public string Title
        {
            get { return "Save As Test"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.Cancel, DialogResult.OK };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            switch (button)
            {
                case DialogResult.OK:
                    return "OK";
                case DialogResult.Cancel:
                    return "Cancel";
                default:
                    return null;
            }
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;
       

        public void InitializeButtonStates()
        {
           
        }
        #endregion

        #endregion        
    }
}
