using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.ProjectModel;
using Autofac;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// The IDE's test lists tab (declared in no file of the first commit; written from its controller,
    /// TestListsExplorerController, which it creates, and its tests pane): the project's test lists in a grid (several
    /// may be selected; a double-click edits one), beside the tests of the selected lists. The selection goes to the
    /// host (TestListSelectionChanged), which the tests pane follows; shown, it reads the project's lists once.
    /// </summary>
    public partial class TestListExplorer : UserControl
    {
        private readonly TestListsExplorerController controller;
        private SmartTestListBuilder smartBuilder;

        public TestListExplorer()
        {
            InitializeComponent();

            this.controller = new TestListsExplorerController();
            this.controller.ControlView = this;
            StandaloneHost host = this.controller.Host;
            if (host != null)
            {
                this.DataContext = host.AppContainer.Resolve<TestListsViewModel>();
                this.TestsPane.Initialize(host, this.controller);
            }
            this.Loaded += this.TestListExplorer_Loaded;
        }

        /// <summary>
        /// Unselects the grid's lists (the IDE's project view, when another of its panes gets the focus).
        /// </summary>
        internal void ClearSelection()
        {
            this.TestListsGridView.SelectedItems.Clear();
        }

        internal TestListsExplorerController Controller
        {
            get { return this.controller; }
        }

        /// <summary>
        /// The list that is edited, cloned or run alone: the grid's current row; setting it selects that row only.
        /// </summary>
        internal TestListNode SelectedTestList
        {
            get { return this.TestListsGridView.SelectedItem as TestListNode; }
            set { this.TestListsGridView.SelectedItem = value; }
        }

        /// <summary>
        /// The selected lists, in the grid's order of selection.
        /// </summary>
        internal List<TestListNode> SelectedTestLists
        {
            get { return this.TestListsGridView.SelectedItems.OfType<TestListNode>().ToList(); }
        }

        /// <summary>
        /// The dynamic list builder, one for the tab, set up for a new list or the edited one before it is shown.
        /// </summary>
        internal SmartTestListBuilder SmartBuilder
        {
            get { return this.smartBuilder ?? (this.smartBuilder = new SmartTestListBuilder()); }
        }

        /// <summary>
        /// The tab shown reads the open project's lists unless they were read.
        /// </summary>
        private void TestListExplorer_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            TestListsViewModel viewModel = this.DataContext as TestListsViewModel;
            if (viewModel != null && !viewModel.AreListsLoaded)
            {
                this.controller.LoadTestLists();
            }
        }

        private void TestListsGridView_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            StandaloneHost host = this.controller.Host;
            if (host != null)
            {
                host.FireTestListSelectionChanged(this.SelectedTestLists);
            }
        }

        private void TestListsGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left && this.SelectedTestList != null)
            {
                this.controller.EditSelectedList();
            }
        }
    }
}
