using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    /// <summary>
    /// The prompt for a data column's new name (declared nowhere, written from the test data viewer that shows it):
    /// NewName is the name shown on opening and the one typed when OK closes it; OK needs a name that is not blank.
    /// </summary>
    internal class RenameColumnForm : Form
    {
        private readonly TextBox _nameBox = new TextBox();
        private readonly Button _okButton = new Button();
        private readonly Button _cancelButton = new Button();

        public RenameColumnForm()
        {
            Text = "Rename Column";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 70);

            _nameBox.SetBounds(10, 10, 280, 20);
            _okButton.Text = "OK";
            _okButton.DialogResult = DialogResult.OK;
            _okButton.SetBounds(130, 40, 75, 23);
            _cancelButton.Text = "Cancel";
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.SetBounds(215, 40, 75, 23);
            _nameBox.TextChanged += (s, e) => _okButton.Enabled = _nameBox.Text.Trim().Length > 0;

            Controls.AddRange(new Control[] { _nameBox, _okButton, _cancelButton });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
        }

        public string NewName
        {
            get { return _nameBox.Text.Trim(); }
            set { _nameBox.Text = value ?? string.Empty; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _nameBox.SelectAll();
            _nameBox.Focus();
        }
    }
}
