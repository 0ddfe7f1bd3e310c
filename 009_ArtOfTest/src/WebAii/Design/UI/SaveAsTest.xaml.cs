using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.Base;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for SaveAsTest.xaml
    /// </summary>
    public partial class SaveAsTest : ModalDialogContentBase
    {
        private string originalPath = string.Empty;
        /// <summary>
        /// ctor for the save as test dialog.
        /// </summary>
        public SaveAsTest(string newName, string originalPath) 
            : base()
        {
            InitializeComponent();
            this.textBoxNewName.Text = newName;
            this.originalPath = originalPath;

        }

        /// <summary>
        /// Gets the name of the new test.
        /// </summary>
        public string NewName
        {
            get;
            set;
        }

        /// <summary>
        /// called before closing the window. Return "true" to cancel closing.
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            // Returning true keeps the dialog open; Cancel always closes it without validation.
            if (prompt == System.Windows.Forms.DialogResult.Cancel)
            {
                // no need to check
                return false;
            }

            // The copy keeps the original file's extension and folder; GetPathRoot is used when
            // the original path has no directory part.
            string extension = Path.GetExtension(this.originalPath);

            string path = Path.GetDirectoryName(this.originalPath) ?? Path.GetPathRoot(this.originalPath);

            // Validate the input
            if (string.IsNullOrEmpty(this.textBoxNewName.Text))
            {
                MessageBoxes.ShowErrorDialog("Please specify a test name.");
                return true;
            }

            // if the file path is invalid prompt the user and avoid closing the dialog.
            string error = string.Empty;
            // The name is checked with its extension added, the same form in which it is written
            // to disk.
            if (!FileHelper.IsValidFileName(ArtOfTest.WebAii.Design.StandaloneUtils.GetFileNameWithExtension(this.textBoxNewName.Text), out error))
            {
                MessageBoxes.ShowErrorDialog(error);
                return true;
            }

            // Only the original file's folder is searched, so a file of the same name in another
            // folder is not detected.
            if (File.Exists(Path.Combine(path, this.textBoxNewName.Text + extension)))
            {
                MessageBoxes.ShowErrorDialog("A file with this name already exists in the project");
                return true;
            }

            // if CanClose stop here
            return false;
        }


        /// <summary>
        /// Called after the User interacts with the dialog box. This will be not called, if 
        /// the user chooes to close the dialog
        /// </summary>
        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            // save the values
            this.NewName = this.textBoxNewName.Text;
        }
        /// <summary>
        /// Gets the title of the dialog
        /// </summary>
        public override string Title
        {
            get
            {
                return "Save As Test";
            }
        }
        /// <summary>
        /// Can this dialog be resized?
        /// </summary>
        public override bool CanResize
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Which buttons will be shown
        /// </summary>
        /// <returns></returns>
        public override DialogResult[] GetButtons()
        {
            return new DialogResult[]
           {
               DialogResult.OK,
               DialogResult.Cancel
           };
        }

        /// <summary>
        /// Override the text that will appear in the buttons
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        public override string OverrideButtonText(DialogResult button)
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
    }
}
