/*
 * Builds the modal "Save changes?" content that lists unsaved files. It gets the dirty nodes,
 * turns each path into one relative to its project's folder, and binds the list box to that
 * collection. The modal host reads the title, buttons and button text through the interface
 * members. There are two buttons, Cancel and OK, and OK is shown as "Save".
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
    /// <summary>
    /// Interaction logic for DirtyFilesList.xaml
    /// </summary>
    internal partial class DirtyFilesList : UserControl, IModalUIContent, INotifyPropertyChanged
    {
        #region Fields
        private ObservableCollection<string> _dirtyFiles = new ObservableCollection<string>();
        #endregion

        #region Constructor
        public DirtyFilesList(List<FileBasedNode> dirtyNodes)
        {
            InitializeComponent();

            // Add the name of the dirty files to the observable collection which is used for the list box binding
            foreach (FileBasedNode node in dirtyNodes)
            {
                var projPath = Path.GetDirectoryName(node.ContainingProject.FilePath);
                // Cuts off the project folder and the separator after it. For example, project
                // file "C:\Proj\a.proj" gives the folder "C:\Proj" (7 characters), so
                // "C:\Proj\Tests\t.tstest" becomes "Tests\t.tstest". Each node's path must start
                // with its project's folder for this to work.
                _dirtyFiles.Add(node.FilePath.Substring(projPath.Length + 1)); 
            }

            // The list box is bound here, in code, to the collection filled above.
            dirtyList.ItemsSource = DirtyFiles;
        }
        #endregion

        #region Properties
        public ObservableCollection<string> DirtyFiles
        {
            get
            {
                return _dirtyFiles;
            }
            set
            {
                _dirtyFiles = value;
                // The setter raises PropertyChanged every time, even when the same collection is
                // assigned again.
                OnPropertyChanged("DirtyFiles");
            }
        }


        #endregion

        #region Events
        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Methods
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            // Returns false for every prompt result.
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get
            {
                return "Save changes?";
            }
        }

        public bool CanResize
        {
            get
            {
                return false;
            }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            // The buttons come back in this order: Cancel first, then OK.
            return new System.Windows.Forms.DialogResult[] { System.Windows.Forms.DialogResult.Cancel, System.Windows.Forms.DialogResult.OK };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.OK)
                return "Save";
            // Only OK is renamed. Cancel and any other button get null.
            return null;
        }

        public void InitializeButtonStates()
        {
        }
        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
