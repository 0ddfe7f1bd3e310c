using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The dialog that ImportPrompt shows: the test files and the data files offered for import, each with a check box
    /// bound to its DoImport; SelectedList is the names of the ticked ones. Declared nowhere: written from ImportPrompt.
    /// </summary>
    public class VSImportFilesPrompt : System.Windows.Controls.UserControl, IModalUIContent
    {
        private ImportFilesList _testFiles = new ImportFilesList();
        private ImportFilesList _dataFiles = new ImportFilesList();
        private readonly ItemsControl _testFilesList = CreateList();
        private readonly ItemsControl _dataFilesList = CreateList();

        public VSImportFilesPrompt()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = "Test files:" });
            panel.Children.Add(_testFilesList);
            panel.Children.Add(new TextBlock { Text = "Data files:", Margin = new Thickness(0, 8, 0, 0) });
            panel.Children.Add(_dataFilesList);
            this.Content = new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public void Bind(ImportFilesList testFiles, ImportFilesList dataFiles)
        {
            _testFiles = testFiles;
            _dataFiles = dataFiles;
            _testFilesList.ItemsSource = testFiles;
            _dataFilesList.ItemsSource = dataFiles;
        }

        /// <summary>
        /// The names of the files left ticked, the test files first.
        /// </summary>
        public List<String> SelectedList
        {
            get { return _testFiles.Concat(_dataFiles).Where(f => f.DoImport).Select(f => f.Name).ToList(); }
        }

        private static ItemsControl CreateList()
        {
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(System.Windows.Controls.CheckBox));
            check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("DoImport") { Mode = BindingMode.TwoWay });
            check.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding("Name"));
            return new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = check } };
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
            get { return "Import Files"; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
        }

        public string OverrideButtonText(DialogResult button)
        {
            return button == DialogResult.OK ? "Import" : string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates() { }

        #endregion
    }
}
