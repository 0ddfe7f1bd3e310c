using System;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The dialog the developer tool bars show before one-way code generation: the unit test framework the test is
    /// generated for and, for a test bound to the built-in data grid, the name of the XML data file the grid is written
    /// to (CodeGenerator.CreateXMLDataFile, in the project's folder). SelectedType stays None when the user cancels.
    /// </summary>
    internal class UnitTestSelector : Form
    {
        private readonly ComboBox _types = new ComboBox();
        private readonly TextBox _dataFile = new TextBox();

        public UnitTestSelector()
        {
            Text = "Generate Unit Test";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 110);

            _types.DropDownStyle = ComboBoxStyle.DropDownList;
            _types.SetBounds(110, 12, 178, 21);
            foreach (UnitTestType type in Enum.GetValues(typeof(UnitTestType)))
            {
                if (type != UnitTestType.None)
                {
                    _types.Items.Add(type);
                }
            }
            _types.SelectedIndex = 0;
            _dataFile.SetBounds(110, 42, 178, 21);

            Label typeLabel = new Label { Text = "Unit test type:", AutoSize = true, Location = new System.Drawing.Point(12, 15) };
            Label fileLabel = new Label { Text = "Data file name:", AutoSize = true, Location = new System.Drawing.Point(12, 45) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(132, 76) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(213, 76) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { typeLabel, _types, fileLabel, _dataFile, ok, cancel });
        }

        /// <summary>
        /// The framework chosen; None when the dialog was cancelled.
        /// </summary>
        public UnitTestType SelectedType { get; private set; }

        /// <summary>
        /// The name of the built-in grid's data file (the test's name unless the user changed it).
        /// </summary>
        public string DataFileName { get; private set; }

        /// <summary>
        /// Shows the dialog modally over the owner for the test.
        /// </summary>
        public void Show(TestBase test, IWin32Window owner)
        {
            SelectedType = UnitTestType.None;
            DataFileName = test.Name;
            _dataFile.Text = test.Name;
            _dataFile.Enabled = test.IsDataDriven && test.DataType == TestDataType.BuiltInGrid;
            if (ShowDialog(owner) == DialogResult.OK)
            {
                SelectedType = (UnitTestType)_types.SelectedItem;
                DataFileName = _dataFile.Text;
            }
        }
    }
}
