/*
 * A modal dialog body that lets the user pick a Visual Studio version. OnPrePrompt copies the
 * checked option into SelectedVersion, where the caller can read it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.Common.Design.UI;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for VSExportOptions.xaml
    /// </summary>
    public partial class VSExportOptions : System.Windows.Controls.UserControl, IModalUIContent
    {

        public VSExportOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the enum's default value until OnPrePrompt has run.
        /// </summary>
        public VSVersions SelectedVersion { get; set; }

        // Implements IModalUIContent
        public bool OnPrePrompt(DialogResult prompt)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked.
            // For example, null or false both yield VSVersions.VS2010.
            if (VS2008.IsChecked.GetValueOrDefault())
            {
                SelectedVersion = VSVersions.VS2008;
            }
            else
            {
                SelectedVersion = VSVersions.VS2010;
            }
            // Returns false whichever version was chosen.
            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        #region IModalUIContent Members

        public string Title
        {
            get { return "Visual Studio Version Selector"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        #endregion

        #region IModalUIContent Members

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion
    }
}
