/*
 * Builds a modal picker that lists a "record new" button for each package that supplies one, with
 * Cancel as its only dialog button. Load fills the QuickActions panel, and clicking any of those
 * buttons closes the surrounding modal window. The IModalUIContent members give the frame a fixed
 * title, a fixed size and the button set.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Threading;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.UI;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for QuickRecordSelector.xaml
    /// </summary>
    public partial class QuickRecordSelector : UserControl, IModalUIContent
    {
        public QuickRecordSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Goes through the packages in the order given and adds each one's button to QuickActions.
        /// </summary>
        internal void Load(IList<ITestStudioPkg> pkgs)
        {
            foreach (ITestStudioPkg pg in pkgs)
            {
                // Packages that have no RecordNewButton are skipped, so an empty list or all-null
                // buttons leaves the panel unchanged.
                if (pg.RecordNewButton != null)
                {
                    QuickActions.Children.Add(pg.RecordNewButton);
                    // This handler is added alongside any handlers the button already has, and its
                    // only job is to close the picker once a button is chosen.
                    pg.RecordNewButton.Click += new System.Windows.RoutedEventHandler(RecordNewButton_Click);
                }
            }
        }

        void RecordNewButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Looks up the window that contains this control and casts it to ModalWindowFrame so
            // that it can be closed.
            ModalWindowFrame f = Window.GetWindow(this) as ModalWindowFrame;
            f.Close();
        }
        #region IModalUIContent Members

        /// <summary>
        /// Returns false for every prompt result and makes no other decision here.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            closeCancelled = false;
        }

        public string Title
        {
            get { return "Select Quick Record Test"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        /// <summary>
        /// The frame shows a single Cancel button.
        /// </summary>
        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Cancel };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            // Returns an empty string for every button.
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {

        }
        #endregion
    }
}
