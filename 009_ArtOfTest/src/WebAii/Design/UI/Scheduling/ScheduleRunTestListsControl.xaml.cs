using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// The scheduling wizard's first step (declared in no file of the first commit; written from the wizard's calls):
    /// the project's test lists, one of them chosen (the one the wizard names is chosen at first); Next hands it to
    /// the wizard.
    /// </summary>
    public partial class ScheduleRunTestListsControl : ModalDialogContentBase
    {
        private ScheduleTestListWizard _wizard;

        public ScheduleRunTestListsControl()
        {
            InitializeComponent();
        }

        internal void Initialize(ScheduleTestListWizard parent, ObservableCollection<TestListNode> testListNodes, string selectedTestListName)
        {
            _wizard = parent;
            testListsBox.ItemsSource = testListNodes;
            testListsBox.SelectedItem = testListNodes?.FirstOrDefault(n => n.FriendlyName == selectedTestListName);
        }

        private TestListNode SelectedNode
        {
            get { return testListsBox.SelectedItem as TestListNode; }
        }

        private void testListsBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnButtonStateChanged(DialogResult.Yes, SelectedNode != null);
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt == DialogResult.Yes && SelectedNode != null)
            {
                _wizard.Next(this, SelectedNode.TestList);
            }
        }

        public override string Title
        {
            get { return _wizard.DialogTitle; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.Cancel, DialogResult.Yes };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            return button == DialogResult.Yes ? "Next >>" : string.Empty;
        }

        public override void InitializeButtonStates()
        {
            OnButtonStateChanged(DialogResult.Yes, SelectedNode != null);
        }
    }
}
