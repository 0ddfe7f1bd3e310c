using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for CreateTestAsStep.xaml
    /// </summary>
    public partial class CreateTestAsStep : UserControl, IModalUIContent
    {
        Test sourceTest;

        /// <summary>
        /// Constructor to create a new test based on selected steps of an existing test
        /// </summary>
        /// <param name="sourceTest">Test from which steps are taken</param>
        /// <param name="steps">Steps to transfer to new test</param>
        public CreateTestAsStep(Test sourceTest, List<StepViewModel> steps)
        {
            this.sourceTest = sourceTest;
            InitializeComponent();

            // append Web or Wpf to step
            string testType = "Web";
            if (sourceTest.TestType == TestType.Wpf)
            {
                testType = "Wpf";
            }

            // Numbering is not enumerated from existing files under the OM SKU; the flag is passed
            // straight to GenerateNumberedFilename.
            bool enumerateFiles = true;
            if (Orchestrator.Current.SKU == ArtOfTest.Common.Design.DesignSKU.WebAii)
            {
                enumerateFiles = false;
            }
            // add appropriate extension
            testName.Text = Path.GetFileNameWithoutExtension(StandaloneUtils.GenerateNumberedFilename(Path.GetDirectoryName(sourceTest.GetFullPath()), TestTypeSelector.GetFileNameWithExtension(string.Format("{0}Test", testType)), enumerateFiles));

            // Set the datasource for the steps to be output to the preview panel
            this.stepsList.ItemsSource = from s in steps select new { Index = steps.IndexOf(s) + 1, TypeGlyph = s.TypeGlyph, Description = s.Description};
        }

        /// <summary>
        /// Property to return the name of the new test
        /// </summary>
        public string TestName
        {
            // Always appends ".tstest", even if the user typed the extension, giving
            // "x.tstest.tstest".
            get { return GetFileNameWithExtension(testName.Text); }
        }

        /// <summary>
        /// Do the validation since errors could occur in the actual command execution
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                // Whitespace-only names pass this check and are left to IsValidFileName.
                if (string.IsNullOrEmpty(testName.Text))
                {
                    MessageBoxes.ShowErrorDialog("Please specify a test name.");
                    return true;
                }
                else
                {
                    string msg = string.Empty;
                    if (!FileBasedNode.IsValidFileName(TestTypeSelector.GetFileNameWithExtension(testName.Text), out msg))
                    {
                        MessageBoxes.ShowErrorDialog(msg);
                        return true;
                    }

                    // Make sure there is no name clash in this project
                    string sFile = Path.Combine(Path.GetDirectoryName(sourceTest.GetFullPath()), TestTypeSelector.GetFileNameWithExtension(testName.Text));
                    if (File.Exists(sFile))
                    {
                        MessageBoxes.ShowErrorDialog("A file with this name already exists in the project");
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Closing the dialog ok or cancel is handled by the Modal dialog class
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="closeCancelled"></param>
        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            // Dialog closing is always successful
        }

        /// <summary>
        /// Title of the dialog
        /// </summary>
        public string Title
        {
            get { return "Create Test as Step"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        /// <summary>
        /// Define what kind of buttons should be shown
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            // Only OK is offered; dismissing by other means skips validation because OnPrePrompt
            // checks OK only.
            return new System.Windows.Forms.DialogResult[]
            {
                System.Windows.Forms.DialogResult.OK,
            };
        }

        /// <summary>
        /// Allows the caller to override the displayed text for a given button.
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.OK)
            {
                return "Create";
            }
            else
            {
                // An empty string means no override for buttons other than OK.
                return String.Empty;
            }
        }


        public event ButtonStateChangedEventHandler ButtonStateChanged;
        public void InitializeButtonStates()
        {
            // Called when the UI is initialized by the UI Provider
        }

        public static string GetFileNameWithExtension(string filename)
        {
            return filename + ".tstest";
        }
    }
}
