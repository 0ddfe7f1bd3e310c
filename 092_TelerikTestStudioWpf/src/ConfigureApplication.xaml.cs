/*
 * Lets the user choose and check the executable path of the WPF application a test records
 * against, inside a modal dialog host. The path can come from typing, a file browser, a dropped
 * file or shortcut, or a process picked from the WPF recorder's list of running applications, and
 * each route ends by setting the path text box. Each change to that text re-validates the path and
 * updates _pathInError, which OnPrePrompt reads when OK is pressed. OnPostPrompt writes the path
 * and the window-state recording option back to the test and its project, and only after OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Wpf;
using Microsoft.Win32;

namespace Telerik.TestStudio.Wpf {
    public partial class ConfigureApplication : IModalUIContent {
        private Test _test;
        /// <summary>
        /// True when the path text is empty or, after environment variables are expanded, names no
        /// existing file; set only by _appPath_TextChanged and read by OnPrePrompt.
        /// </summary>
        private bool _pathInError;

        public ConfigureApplication(Test test) {
            InitializeComponent();

            _test = test;

            RefreshList();
            // Assigning the text raises TextChanged when it differs from the current text, which
            // runs the validation and sets the status indicators for the stored path.
            _appPath.Text = _test.WpfAppPath;
            _recordWinState.IsChecked = (_test.Project as Project).UserSettings.RecordWpfWindowStateChanged;
        }

        private void RefreshList() {
            // Clearing the selection and disabling the select button keep the button from acting
            // on an item of the list being replaced.
            listBox1.SelectedItem = null;
            // The recorder returns its running instances as a dictionary whose keys are process
            // view models; only the keys are shown, and a key of any other type becomes a null
            // entry through the as cast. The Select is lazy, so the list box enumerates it when it
            // binds.
            listBox1.ItemsSource = ((Dictionary<object, bool>)Orchestrator.Current.Recorders[TestType.Wpf].GetRunningApplicationInstances(null)).Select(kvp => kvp.Key as ProcessViewModel);
            _btnSelectApp.IsEnabled = false;
        }

        private void RecordingOptions_Drag(object sender, System.Windows.DragEventArgs e) {
            // Link is the only effect offered, so for any dragged data the cursor shows a link
            // rather than a copy or move.
            e.Effects = System.Windows.DragDropEffects.Link;
            e.Handled = true;
        }
        private void RecordingOptions_Drop(object sender, System.Windows.DragEventArgs e) {

            try {
                if (!e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop)) {
                    return;
                }

                // When several files are dropped, only the first is used.
                string file = (e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[])[0];

                // The comparison is ordinal and case-sensitive, so a shortcut with an upper-case
                // .LNK extension is used as-is instead of being resolved to its target.
                if (Path.GetExtension(file).Equals(".lnk")) {
                    file = ExtractArgumentsFromLink(file);
                }

                _appPath.Text = file;

                e.Handled = true;
            } catch {
                // Any failure, such as a missing file list or the Shell lookup throwing, is only
                // traced; e.Handled stays false and the path text keeps its previous value.
                TraceInfo.Recording.WriteLine("Drag & Drop of WPF Application Link was unsuccessful.");
            }
        }

        /// <summary>
        /// Resolves the shortcut through the Shell.Application COM object, late-bound (Windows' Shell32
        /// interop library can't be had here). The link's folder is opened as a namespace, and the item
        /// is looked up there by its file name.
        /// </summary>
        private static string ExtractArgumentsFromLink(string linkFilePath) {
            
            Type shellObjType = Type.GetTypeFromProgID("Shell.Application");
            object shellObj = Activator.CreateInstance(shellObjType);

            string directory = Path.GetDirectoryName(linkFilePath);
            string fileName = Path.GetFileName(linkFilePath);
            dynamic folder = shellObjType.InvokeMember("NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shellObj, new object[] { directory });

            dynamic fl = folder.Items().Item(fileName);
            // GetLink is read as a property of the shell item, and the Path of the link object it
            // returns is the shortcut's target, so the target path is returned rather than the
            // shortcut's arguments.
            dynamic sl = fl.GetLink;
            return sl.Path;
        }

        #region IModalUIContent Members

        public bool CanResize {
            get {
                return false;
            }
        }

        public System.Windows.Forms.DialogResult[] GetButtons() {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button) {
            return string.Empty;
        }

        public event ArtOfTest.Common.Design.UI.ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates() {
        }

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt) {
            // Only an OK press with an invalid path asks the user; answering Yes returns false,
            // the same value as when no check is needed, and answering No returns true.
            if (_pathInError && prompt == System.Windows.Forms.DialogResult.OK) {
                if (MessageBoxes.ShowErrorDialog(string.Format("Path set is not valid ({0}). Are you sure you want to continue?", _test.ExpandedWpfAppPath), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                    return false;
                } else {
                    return true;
                }
            }
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled) {
            // Any button other than OK leaves the test and project unchanged, and closeCancelled
            // is not consulted. GetValueOrDefault already implies HasValue, so the setting becomes
            // true only for a checked box; null and unchecked both give false.
            if (prompt == System.Windows.Forms.DialogResult.OK) {
                _test.WpfAppPath = _appPath.Text;
                (_test.Project as Project).UserSettings.RecordWpfWindowStateChanged =  _recordWinState.IsChecked.GetValueOrDefault() && _recordWinState.IsChecked.HasValue;

            }
        }

        #endregion

        public string Title {
            get {
                return "Configure WPF Application Path";
            }
        }

        #region Events

        private void Refresh_Click(object sender, System.Windows.RoutedEventArgs e) {
            RefreshList();
        }

        private void SelectApp_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Reads only the list selection, which is why the double-click handler can call it
            // with a null sender and null arguments.
            ProcessViewModel vm = listBox1.SelectedItem as ProcessViewModel;
            if (vm != null) {
                _appPath.Text = vm.FullPath;
            }
        }

        private void listBox1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            _btnSelectApp.IsEnabled = listBox1.SelectedItem != null;
        }

        private void browseBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".exe";
            dlg.Filter = "WPF Applications (.exe)|*.exe";
            bool? result = dlg.ShowDialog();

            // ShowDialog returns false or null when the dialog is cancelled; only true copies the
            // chosen file into the path box.
            if (result.GetValueOrDefault() && result.HasValue) {
                _appPath.Text = dlg.FileName;
            }
        }

        private void ListBoxItem_DoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs) {
            SelectApp_Click(null, null);
        }
        
        private void _appPath_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) {
            // An empty path counts as an error, just like a missing file, and leaves ExpandedPath
            // showing its previous value. Otherwise a path such as %ProgramFiles%\App\App.exe is
            // first expanded, and File.Exists checks the expanded string. Each branch makes
            // exactly one of PathValid and PathError visible.
            if (string.IsNullOrEmpty(_appPath.Text) == false) {
                ExpandedPath.Text = Environment.ExpandEnvironmentVariables(_appPath.Text);
                if (File.Exists(ExpandedPath.Text)) {
                    PathValid.Visibility = System.Windows.Visibility.Visible;
                    PathError.Visibility = System.Windows.Visibility.Collapsed;
                    _pathInError = false;
                } else {
                    _pathInError = true;
                    PathError.Visibility = System.Windows.Visibility.Visible;
                    PathValid.Visibility = System.Windows.Visibility.Collapsed;
                }
            } else {
                _pathInError = true;
                PathError.Visibility = System.Windows.Visibility.Visible;
                PathValid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #endregion
    }
}
