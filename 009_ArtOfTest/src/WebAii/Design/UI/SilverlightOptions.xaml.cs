/*
 * Lets the user edit a Test's Silverlight out-of-browser settings inside a modal host through
 * IModalUIContent. The constructor copies the test's values into the controls, and the logo images
 * and group boxes then follow what the user types and checks. When OK is pressed, OnPrePrompt
 * checks the input. OnPostPrompt, unless the close was cancelled, writes the values back to the
 * test and reads the app's origin URI from the metadata file in the app directory. The local
 * directory field can be filled from a shortcut to sllauncher.exe, by browsing or by
 * drag-and-drop, and takes the shortcut's arguments. The static LocateAppDirectory repairs a test
 * whose local directory cannot be resolved. It searches the out-of-browser folders for metadata
 * with a matching origin URI.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Windows.Forms;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using System.Linq;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A dialog for configuring the Silverlight out-of-browser options of a test
    /// </summary>
    internal partial class SilverlightOptions : System.Windows.Controls.UserControl, IModalUIContent
    {
        /// <summary>
        /// The test being edited; its properties are written only in OnPostPrompt, and
        /// LocateAppDirectory works on its own argument instead.
        /// </summary>
        Test _test;

        /// <summary>
        /// Construct a SilverlightOptions dialog
        /// </summary>
        /// <param name="test"></param>
        public SilverlightOptions(Test test)
        {
            InitializeComponent();
            _test = test;
            // radioButton1 stands for running from the web URL and radioButton2 for the local
            // directory, so the two are set as opposites.
            radioButton1.IsChecked = !_test.SilverlightAppRecordLocal;
            radioButton2.IsChecked = _test.SilverlightAppRecordLocal;
            textBox1.Text = _test.SilverlightAppWebUrl;
            textBox2.Text = _test.SilverlightAppLocalDirectory;
            checkBox1.IsChecked = _test.IsSilverlightApp;
            // Both group boxes start collapsed for non-Silverlight tests; checkBox1_Checked shows
            // them again later.
            if (!_test.IsSilverlightApp)
            {
                this.groupBox1.Visibility = Visibility.Collapsed;
                this.groupBox3.Visibility = Visibility.Collapsed;
            }
            // The handlers ignore sender and e, so calling them with nulls sets the logo
            // visibility for the initial text.
            this.webUrl_TextChanged(null, null);
            localDir_TextChanged(null, null);
        }

        #region IModalUIContent

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public bool CanResize
        {
            get { return false; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public void InitializeButtonStates()
        {
        }

        /// <summary>
        /// The checks run only when the Silverlight box is checked and OK was pressed. The method
        /// returns true after showing an error, or after the user cancels the warning, and false
        /// otherwise.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (checkBox1.IsChecked == true && prompt == System.Windows.Forms.DialogResult.OK)
            {
                // An empty web URL is an error only when web mode (radioButton1) is selected.
                if(radioButton1.IsChecked == true && string.IsNullOrEmpty(textBox1.Text))
                {
                    ArtOfTest.Common.Design.UI.MessageBoxes.ShowErrorDialog("You have not specified a Web Url to run this Silverlight application.", MessageBoxButtons.OK);
                    return true;
                }
                else if (radioButton2.IsChecked == true)
                {
                    if(string.IsNullOrEmpty(textBox2.Text))
                    {
                        ArtOfTest.Common.Design.UI.MessageBoxes.ShowErrorDialog("You have not specified a Local Application Directory to run this Silverlight application.", MessageBoxButtons.OK);
                        return true;
                    }
                    else
                    {
                        string fullLocalPath;
                        bool isESD;

                        // Only the success flag matters here; an unresolved directory gives a
                        // warning, and choosing OK lets it through.
                        if(!SilverlightUtils.GetAbsoluteAppPath(textBox2.Text, out fullLocalPath, out isESD))
                        {
                            // prompt!
                            DialogResult result = ArtOfTest.Common.Design.UI.MessageBoxes.ShowWarningDialog("You have specified a Local Application Directory which does not exist. Do you want to proceed?", MessageBoxButtons.OKCancel);
                            if(result == DialogResult.Cancel)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            // All four values are written, even when the Silverlight box is unchecked.
            if (prompt == System.Windows.Forms.DialogResult.OK && !closeCancelled)
            {
                _test.SilverlightAppWebUrl = textBox1.Text;
                _test.SilverlightAppRecordLocal = radioButton2.IsChecked == true;
                _test.IsSilverlightApp = checkBox1.IsChecked == true;
                _test.SilverlightAppLocalDirectory = textBox2.Text;

                string fullLocalPath;
                bool isESD;
                // If the directory cannot be resolved, SilverlightAppOriginUri keeps its previous
                // value.
                if (SilverlightUtils.GetAbsoluteAppPath(_test.SilverlightAppLocalDirectory, out fullLocalPath, out isESD))
                {
                    // Any failure while reading or matching the metadata is swallowed, and the
                    // origin URI stays unchanged.
                    try
                    {
                        // The metadata file is read as UTF-16 (Encoding.Unicode), and the URI is
                        // taken from capture group 1 of the regex.
                        string metadataFile = File.ReadAllText(System.IO.Path.Combine(fullLocalPath, "metadata"), Encoding.Unicode);
                        var match = SilverlightUtils.OriginalSourceUriRegex.Match(metadataFile);
                        if (match.Success)
                        {
                            _test.SilverlightAppOriginUri = match.Groups[1].Value;
                        }

                    }
                    catch
                    {
                        // not important
                    }
                }
            }
        }
        #endregion

        #region Browser Logos & Drag-And-Drop

        private void browse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.DefaultExt = ".lnk";
            ofd.Filter = "Out-Of-Browser Shortcuts (.lnk)|*.lnk";
            // ShowDialog returns a nullable bool; null counts as not confirmed.
            if (ofd.ShowDialog() ?? false)
            {
                string filePath = ofd.FileName; // can be empty string
                // Any exception from ExtractArgumentsFromLink is swallowed silently, so the text
                // box keeps its old value.
                try
                {
                    textBox2.Text = ExtractArgumentsFromLink(filePath);

                }
                catch
                {
                }
            }
        }


        private static string ExtractArgumentsFromLink(string linkFilePath)
        {
            // The extension comparison is case-sensitive, so only a lowercase ".lnk" gets past
            // this check.
            if (Path.GetExtension(linkFilePath) != ".lnk")
                throw new FileFormatException("Only .lnk files are supported");

            // Create the Shell.Application object
            Type shellObjectType = Type.GetTypeFromProgID("Shell.Application");
            // Shell.Application is created by ProgID and its NameSpace method is called by late
            // binding on the shortcut's containing folder, so the link item can be found by file
            // name.
            object shellObjectAsObject = Activator.CreateInstance(shellObjectType);
            Shell32.Folder directoryHolder = (Shell32.Folder)shellObjectType.InvokeMember("NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shellObjectAsObject, new object[] { Path.GetDirectoryName(linkFilePath) });
            Shell32.FolderItem linkItem = directoryHolder.Items().Item(Path.GetFileName(linkFilePath));
            Shell32.ShellLinkObject shortcutLink = linkItem.GetLink as Shell32.ShellLinkObject;
            // The target's file name is compared case-insensitively. The returned arguments, not
            // the target path, become the local directory text.
            if (Path.GetFileName(shortcutLink.Path).ToLowerInvariant() != "sllauncher.exe" || string.IsNullOrEmpty(shortcutLink.Arguments))
            {
                throw new Exception("Link must point to sllauncher.exe, and have arguments.");
            }
            return shortcutLink.Arguments;
        }

        private void RecordingOptions_Drag(object sender, System.Windows.DragEventArgs e)
        {
            // Every drag over the control shows the Link effect, whatever data it carries.
            e.Effects = System.Windows.DragDropEffects.Link;
            e.Handled = true;
        }

        private void RecordingOptions_Drop(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                // Only file drops are handled; the first file is used and any others are ignored.
                if (!e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
                    return;

                string[] files;
                string filePath;
                files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
                filePath = files[0];
                textBox2.Text = ExtractArgumentsFromLink(filePath);
                e.Handled = true;
            }
            catch
            {
                // A failed drop is only traced; the text box is left unchanged.
                TraceInfo.Trace("Drag & Drop of Silverlight Application Link was unsuccessful.");
            }
        }

        private void webUrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            var hasText = !string.IsNullOrEmpty(textBox1.Text);
            // The IE image needs only a non-empty URL; Firefox and Safari also need the browser to
            // be installed. Hidden, unlike Collapsed, keeps the layout space.
            ieImage.Visibility = hasText ? Visibility.Visible : Visibility.Hidden;
            ffLogo.Visibility = hasText && InstalledBrowsers.IsFireFoxInstalled ? Visibility.Visible : Visibility.Hidden;
            safariLogo.Visibility = hasText && InstalledBrowsers.IsSafariInstalled ? Visibility.Visible : Visibility.Hidden;
        }

        private void localDir_TextChanged(object sender, TextChangedEventArgs e)
        {
            slImage.Visibility = !string.IsNullOrEmpty(textBox2.Text) ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion

        private void checkBox1_Checked(object sender, RoutedEventArgs e)
        {
            // Visibility follows IsChecked, so both groups collapse whenever it is not true.
            this.groupBox1.Visibility = checkBox1.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            this.groupBox3.Visibility = checkBox1.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            // A URL is offered only when the box is checked, the web URL is empty and web mode is
            // selected.
            if (checkBox1.IsChecked == true && string.IsNullOrEmpty(textBox1.Text) && radioButton1.IsChecked == true)
            {
                // let's grab the first wizard step navigate action url
                try
                {
                    // Only the first step whose AutoStep is a NavigateToActionDescriptor is used;
                    // the method returns with no prompt if there is none or its URL is empty.
                    var step = _test.Steps.FirstOrDefault(s => s.AutoStep is NavigateToActionDescriptor);
                    if (step == null)
                        return;
                    var navStep = step.AutoStep as NavigateToActionDescriptor;
                    if (string.IsNullOrEmpty(navStep.NavigateUrl))
                        return;
                    DialogResult result = ArtOfTest.Common.Design.UI.MessageBoxes.ShowDialog("Would you like to set the Web Url property to '" + navStep.NavigateUrl + "'?", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                        textBox1.Text = navStep.NavigateUrl;
                }
                catch
                {
                    // not important
                }
            }
        }

        #region IModalUIContent Members


        public string Title
        {
            get { return "Configure Silverlight Out-Of-Browser Options"; }
        }
        #endregion

        /// <summary>
        /// This does something only when a local directory is set, cannot be resolved, and an
        /// origin URI was saved by an earlier OnPostPrompt.
        /// </summary>
        public static void LocateAppDirectory(Test test)
        {
            string fullLocalPath;
            bool isESD;

            if(!string.IsNullOrEmpty(test.SilverlightAppLocalDirectory) && !SilverlightUtils.GetAbsoluteAppPath(test.SilverlightAppLocalDirectory, out fullLocalPath, out isESD))
            {
                if(!string.IsNullOrEmpty(test.SilverlightAppOriginUri))
                {
                    DialogResult result = ArtOfTest.Common.Design.UI.MessageBoxes.ShowWarningDialog("The test '"+test.Name+"' refers to a Silverlight Local Application Directory which does not exist. Would you like WebUI Test Studio to attempt to locate the correct application directory?", MessageBoxButtons.OKCancel);
                    if(result == DialogResult.OK)
                    {
                        string message = "Unable to locate application directory. Please install the Silverlight Desktop Application associated with this test.";
                        // The subdirectories of both out-of-browser roots (the true and false
                        // variants) are scanned, and roots that do not exist are skipped.
                        foreach(var dir in new[] { SilverlightUtils.OutOfBrowserDirectory(true), SilverlightUtils.OutOfBrowserDirectory(false) }.Where(d => Directory.Exists(d)).SelectMany(d => Directory.GetDirectories(d)))
                        {
                            string metadataPath = Path.Combine(dir, "metadata");
                            if(File.Exists(metadataPath))
                            {
                                string metadataText;
                                // Metadata that cannot be read is skipped, and the search goes on
                                // to the next directory.
                                try { metadataText = File.ReadAllText(metadataPath, Encoding.Unicode); }
                                catch (IOException) { continue; }
                                catch (UnauthorizedAccessException) { continue; }
                                var match = SilverlightUtils.OriginalSourceUriRegex.Match(metadataText);
                                // The first directory whose URI exactly equals the saved origin
                                // URI wins, and the loop stops.
                                if (match.Success && match.Groups[1].Value == test.SilverlightAppOriginUri)
                                {
                                    // Only the last path segment is stored; for example
                                    // "...\root\app1" gives "app1".
                                    var splits = dir.Split('\\');
                                    test.SilverlightAppLocalDirectory = splits[splits.Length - 1];
                                    message = "Successfully located application directory '" + test.SilverlightAppLocalDirectory + "'";
                                    break;
                                }
                            }
                        }
                        // The message is the default failure text unless a match replaced it with
                        // the success text.
                        MessageBoxes.ShowDialog(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
    }
}
