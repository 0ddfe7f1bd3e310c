/*
 * Dialog content that edits one element friendly name in a text box and, on OK, checks it with
 * ElementNameValidator, showing the validator's error when it fails. The host reads the title, the
 * resize flag, the single OK button and its label from the overrides.
 */
using System.Windows;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;
using MessageBoxes = Telerik.TestStudio.BaseUI.UI.MessageBoxes;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class ElementNameDialog : ModalDialogContentBase
    {
        internal const string DialogTitle = "Element Friendly Name";

        public ElementNameDialog()
        {
            InitializeComponent();
            Loaded += ElementNameDialog_Loaded;
        }
        private void ElementNameDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus waits for Loaded because the box cannot take focus before it is shown;
            // selecting all lets typing replace a name preset through ElementName.
            tbElementName.Focus();
            tbElementName.SelectAll();
        }

        /// <summary>
        /// Reads and writes the text box directly with no backing field, so the value is always
        /// what the box currently shows.
        /// </summary>
        public string ElementName
        {
            get
            {
                return tbElementName.Text;
            }
            set
            {
                tbElementName.Text = value;
            }
        }

        public override bool OnPrePrompt(DialogResult prompt)
        {
            // Cancel returns true without validating; false comes only from a name that passes the
            // check.
            if (prompt == DialogResult.Cancel)
                return true;
            if (!ElementNameValidator.IsValidName(ElementName))
            {
                MessageBoxes.ShowErrorDialog(ElementNameValidator.Error);
                return true;
            }

            return false;
        }

        public override string Title
        {
            get { return DialogTitle; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.OK };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
                return "Add Element";

            return string.Empty;
        }
    }
}
