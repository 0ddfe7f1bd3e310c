/*
 * Lets the user choose a test type and a test name in a modal dialog, then returns the new test
 * file path and type. GetNewTestInformation skips the dialog when exactly one package is
 * registered, and otherwise shows the control, listing packages that match the filters, ordered by
 * Order. Changing the selection fills in the description and a numbered default name. On OK,
 * OnPrePrompt validates the input and can keep the dialog open; OnPostPrompt then stores the
 * choice in fields that the static method reads after the dialog closes. File names always get the
 * ".tstest" extension.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Windows.Forms;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestTypeSelector.xaml
    /// </summary>
    internal partial class TestTypeSelector : System.Windows.Controls.UserControl, IModalUIContent
    {
        #region Fields

        /// <summary>
        /// Read by the caller only after an OK result, so this default matters only if OnPostPrompt
        /// never ran.
        /// </summary>
        private TestType _selectedTestType = TestType.Web;

        private string _filename;

        private FolderNode _parent;
    
        #endregion //Fields

        #region Constructor

        private TestTypeSelector(FolderNode parent, TestType[] filters)
        {
            InitializeComponent();

            this.filenameTxt.Text = string.Empty;

            _parent = parent;

            // Sort items by their Order property.
            this.TestTypeList.ItemsSource = from type in Orchestrator.Current.Packages.Values
                                            where filters.Contains(type.TestType)
                                            orderby type.Order
                                            select type;

            // The handler is attached before the first item is selected so that this initial
            // selection already fills in the description and name; it reads _parent, so that field
            // must be set first. If no package matches the filters, nothing is selected and the
            // name stays empty.
            TestTypeList.SelectionChanged += new SelectionChangedEventHandler(TestTypeList_SelectionChanged);
            
            if (TestTypeList.Items.Count > 0)
                TestTypeList.SelectedItem = TestTypeList.Items[0];
        }

        void TestTypeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TestTypeList.SelectedItem != null)
            {
                // Items come from Packages.Values, so the as-cast is expected to succeed.
                ITestStudioPkg pkg = TestTypeList.SelectedItem as ITestStudioPkg;
                this.descriptionTxt.Text = pkg.Description;
                this.filenameTxt.Text = GetNewTestName(_parent, pkg);
            }
        }

        /// <summary>
        /// A double click sends a synthetic mouse down and up to the second child of the frame's
        /// ButtonsPanel, which this code treats as the confirm button.
        /// </summary>
        private void testBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Selecting item and confirming on double click.
            if(e.ClickCount == 2)
            {
                ModalWindowFrame window = Window.GetWindow(this) as ModalWindowFrame;
                window.ButtonsPanel.Children[1].RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = UIElement.MouseLeftButtonDownEvent });
                window.ButtonsPanel.Children[1].RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = UIElement.MouseLeftButtonUpEvent });
            }
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Builds "{Name}Test.tstest" (for example "WebTest.tstest" for a package named Web), lets
        /// GenerateNumberedFilename choose a name in the node's folder, then drops directory and
        /// extension, leaving a bare test name.
        /// </summary>
        internal static string GetNewTestName(FolderNode node, ITestStudioPkg pkg)
        {
            return Path.GetFileNameWithoutExtension(StandaloneUtils.GenerateNumberedFilename(node.FilePath, GetFileNameWithExtension(string.Format("{0}Test", pkg.Name)), true));
        }

        #endregion //Methods
        
        #region IModalUIContent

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

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
            //Currently this is ignored
        }

        /// <returns>True if the caller should stop processing, false to continue.</returns>
        public bool OnPrePrompt(DialogResult prompt)
        {
            // Checks run in this order: a selection exists, the name is non-empty, the name plus
            // ".tstest" is a valid file name, and no sibling test has that path. The first failure
            // shows an error and returns true so the dialog stays open. Prompts other than OK are
            // never blocked.
            if (prompt == DialogResult.OK)
            {
                if (TestTypeList.SelectedItem == null)
                {
                    MessageBoxes.ShowErrorDialog("Please select a test type.");
                    return true;
                }

                if (string.IsNullOrEmpty(this.filenameTxt.Text))
                {
                    MessageBoxes.ShowErrorDialog("Please specify a test name.");
                    return true;
                }

                string errMsg = string.Empty;
                if(!FileBasedNode.IsValidFileName(GetFileNameWithExtension(this.filenameTxt.Text), out errMsg))
                {
                    MessageBoxes.ShowErrorDialog(errMsg);
                    return true;
                }
                
                // Reject a test with the same name.
                var testCollection = _parent.Children.OfType<TestNode>();

                // Builds the full path, for example "Tests\WebTest.tstest", and compares it with
                // string.Equals, which is case-sensitive. Only TestNode children are compared.
                if(testCollection.Any(t => t.FilePath.Equals(GetFileNameWithExtension(Path.Combine(_parent.FilePath, this.filenameTxt.Text)))))
                {
                    MessageBoxes.ShowErrorDialog("A file with this name already exists in the project");
                    return true;
                }
            }

            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            // Values are copied into fields because the static caller reads them after the dialog
            // has closed.
            if (prompt == DialogResult.OK)
            {                
                ITestStudioPkg pkg = TestTypeList.SelectedItem as ITestStudioPkg;
                _selectedTestType = pkg.TestType;
                _filename = this.filenameTxt.Text;
            }
        }

        public string Title
        {
            get { return "Select Test Type"; }
        }

        #endregion

        #region Statics

        public static bool GetNewTestInformation(FolderNode parent, out string fullpath, out TestType testTypeID)
        {
            // Uses every TestType value as the filter, so no package is excluded by type.
            return GetNewTestInformation(parent, (TestType[])Enum.GetValues(typeof(TestType)), out fullpath, out testTypeID);
        }

        public static bool GetNewTestInformation(FolderNode parent, TestType[] filters, out string fullpath, out TestType testTypeID)
        {
            fullpath = null;
            testTypeID = TestType.Web;

            bool result = false;

            // This counts all packages, not the filtered ones: with one package the filters are
            // ignored, and with none the method returns false with a null path.
            int packageCount = Orchestrator.Current.Packages.Count;

            if (packageCount == 1)
            {
                result = true;
                ITestStudioPkg pkg = Orchestrator.Current.Packages.First().Value;
                // This single-package path produces the same path that the dialog would propose by
                // default.
                fullpath = GetFileNameWithExtension(Path.Combine(parent.FilePath, GetNewTestName(parent, pkg)));
                testTypeID = pkg.TestType;
            }
            else if ( packageCount > 1)
            {
                //Show test type selector
                TestTypeSelector selector = new TestTypeSelector(parent, filters);
                // Only an OK result counts as success, and the selector's fields are read only
                // then.
                result = ModalWindow.Show(selector, null, null) == DialogResult.OK;
                if (result)
                {
                    fullpath = GetFileNameWithExtension(Path.Combine(parent.FilePath, selector._filename));
                    testTypeID = selector._selectedTestType;
                }
            }

            return result;
        }

        /// <summary>
        /// Appends the extension unconditionally, so "a.tstest" becomes "a.tstest.tstest".
        /// </summary>
        public static string GetFileNameWithExtension(string filename)
        {
            return filename + ".tstest";
        }
        #endregion // Statics
    }
}
