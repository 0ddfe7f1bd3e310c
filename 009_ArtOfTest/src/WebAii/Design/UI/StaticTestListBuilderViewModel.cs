/*
 * View model for building a static test list from a project tree: the constructor expands the
 * given project and shows it in Projects, and assigning TestList fills Tests from the node and
 * copies its list type into SelectedListType. IsNew is true while no test list node is set, and
 * the static constructor links it to TestList through ViewModelBase. Changes to SelectedListType
 * stay local until AdjustListType writes them to the node, and ClearTests empties the local Tests
 * collection and passes null to the node's UpdateTests.
 */
using System.Collections.ObjectModel;
using System.Windows;

using Telerik.TestingFramework;
using Telerik.TestingFramework.Wpf;

using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    internal class StaticTestListBuilderViewModel : ViewModelBase<StaticTestListBuilderViewModel>
    {
        static StaticTestListBuilderViewModel()
        {
            ViewModelBase<StaticTestListBuilderViewModel>.AddPropertyDependencies(
                vm => vm.TestList, vm => vm.IsNew);
        }

        /// <summary>
        /// Projects is created by its field initializer before this body runs, so Add has a
        /// collection to fill; passing no testListNode leaves IsNew true and Tests empty.
        /// </summary>
        internal StaticTestListBuilderViewModel(ProjectNode projectNode, TestListNode testListNode = null)
        {
            projectNode.ExpandAll = true;
            Projects.Add(projectNode);
            TestList = testListNode;
        }

        public bool IsNew
        {
            get { return _testListNode == null; }
        }

        private PerformanceMainViewModel _performanceMainViewModel;
        public PerformanceMainViewModel PerformanceMainViewModel
        {
            get
            {
                // Created on first read with a DefaultDialogInvoker; a value assigned through the
                // setter replaces it.
                if (_performanceMainViewModel == null)
                {
                    _performanceMainViewModel = new PerformanceMainViewModel()
                        {
                            DialogInvoker = new DefaultDialogInvoker()
                        };
                }
                return _performanceMainViewModel;
            }

            set
            {
                SetProperty(ref _performanceMainViewModel, value, () => PerformanceMainViewModel);
            }
        }

        private ObservableCollection<ProjectNode> _projects = new ObservableCollection<ProjectNode>();

        public ObservableCollection<ProjectNode> Projects
        {
            get { return _projects; }
        }


        private TestListNode _testListNode;

        public TestListNode TestList
        {
            get { return _testListNode; }
            set
            {
                SetProperty<TestListNode>(ref _testListNode, value, () => TestList);

                // Setting TestList to null skips this block, so Tests keeps whatever it held and
                // SelectedListType keeps its last value.
                if (_testListNode != null)
                {
                    PopulateTests();
                    SelectedListType = _testListNode.TestList.ListType;
                }
            }
        }

        private ObservableCollection<TestNode> _tests = new ObservableCollection<TestNode>();

        public ObservableCollection<TestNode> Tests
        {
            get
            {
                return _tests;
            }
        }

        void PopulateTests()
        {
            _tests.Clear();
            if (_testListNode != null && _testListNode.Tests != null)
            {
                foreach (TestNode tn in _testListNode.Tests)
                {
                    _tests.Add(tn);
                }
            }
            OnPropertyChanged(() => this.Tests);
        }

        internal void ClearTests()
        {
            _tests.Clear();
            OnPropertyChanged(() => this.Tests);
            if (_testListNode != null)
            {
                // The node's UpdateTests is called with null, then TestList is re-announced so
                // bindings reread the changed node.
                _testListNode.UpdateTests(null);
                OnPropertyChanged(() => this.TestList);
            }
        }

        TestListType _selectedType;
        public TestListType SelectedListType
        {
            get { return _selectedType; }
            set
            {
                SetProperty<TestListType>(ref _selectedType, value, () => this.SelectedListType);
            }
        }

        internal void AdjustListType()
        {
            // Writes the selected type back to the underlying list; when no TestList is set, the
            // call does nothing and the selection stays only in this view model.
            if(this.TestList != null)
            {
                this.TestList.TestList.ListType = _selectedType;
                OnPropertyChanged(() => this.TestList);
            }
        }
    }
}
