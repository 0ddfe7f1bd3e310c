/*
 * Code-behind for a modal dialog that creates a data source, either from a file (Excel, CSV or
 * XML) or from a database connection. The view model is created and stored before
 * InitializeComponent, and the optional constructor then sets its DbDataSource. The file button
 * builds an open-file filter from the selected data type and writes the chosen path to both the
 * view model and the text box. When OK is pressed, OnPrePrompt validates the connection or the
 * file. When the dialog is cancelled, the data type is reset to None.
 */
using System.Diagnostics.CodeAnalysis;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for CreateDataSource.xaml
    /// </summary>
    internal partial class CreateDataSource : ModalDialogContentBase
    {
        /// <summary>
        /// Format string for the file dialog title. {0} is the data type's enum name, so CSVFile
        /// gives "Select 'CSVFile' file and click 'OK' to add.".
        /// </summary>
        private const string FileSelectionPrompt = "Select '{0}' file and click 'OK' to add.";
        private string _filter = string.Empty;
        /// <summary>
        /// Caches the view model assigned to DataContext, so ViewModel returns this instance
        /// without a cast.
        /// </summary>
        private CreateDataSourceViewModel viewModel;

        public CreateDataSource()
        {
            StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ButtonStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/RibbonViewStyles.xaml"
            });
            DataContext = new CreateDataSourceViewModel();
            viewModel = (CreateDataSourceViewModel)DataContext;
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() ensures the view model exists before DbDataSource is assigned on it.
        /// </summary>
        public CreateDataSource(DbDataSource dbsource) : this()
        {
            ViewModel.DbDataSource = dbsource;
        }

        public CreateDataSourceViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
        }

        private void SelectFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Types other than the three file types leave _filter at its previous value, which is
            // empty at first.
            switch(ViewModel.SelectedDataType)
            {
                case TestDataType.Excel:
                    _filter = "Excel files (*.xls, *.xlsx)|*.xls;*.xlsx";
                    break;
                case TestDataType.CSVFile:
                    _filter = "CSV files (*.csv)|*.csv";
                    break;
                case TestDataType.XmlFile:
                    _filter = "XML files (*.xml)|*.xml";
                    break;
            }
            using(OpenFileDialog of = new OpenFileDialog())
            {
                of.Filter = _filter;
                of.Title = string.Format(FileSelectionPrompt, ViewModel.SelectedDataType);
                if(of.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is stored in both the view model and the text box; on Cancel
                    // neither is changed.
                    SelectedFileText.Text = ViewModel.SelectedFile = of.FileName;
                }
            }
        }

        private void TestConnection_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only a successful check shows a message here.
            if(ViewModel.CheckConnection())
            {
                MessageBoxes.ShowDialog("Connection succeeded.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Throw")]
        public override bool OnPrePrompt(DialogResult prompt)
        {
            // Validation runs only for OK. This returns true when a check fails and false
            // otherwise.
            if(prompt == DialogResult.OK)
            {
                if(ViewModel.SelectedDataType == TestDataType.DataBaseSource)
                {
                    // The connection is checked before the friendly name, so a failing connection
                    // returns before the name is examined.
                    if(!ViewModel.CheckConnection())
                    {
                        return true;
                    }
                    if(string.IsNullOrEmpty(ViewModel.DbConnectionName))
                    {
                        MessageBoxes.ShowErrorDialog("Enter a 'Friendly Name' for this database connection", MessageBoxButtons.OK);
                        return true;
                    }

                }
                else
                {
                    if(!ViewModel.CheckFile())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if(prompt == DialogResult.Cancel)
            {
                // Resetting to None after Cancel lets code that reads the view model see that no
                // data source type was chosen.
                ViewModel.SelectedDataType = TestDataType.None;
            }
        }

        public override string Title
        {
            get
            {
                return "Create new data source";
            }
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if(button == DialogResult.OK)
            {
                return "Create";
            }
            return string.Empty;
        }
    }
}
