/*
 * View model exposing observable collections of test list nodes and light tests, whether any lists
 * exist, a loaded flag, and whether remote execution is available. HasTestLists is linked to
 * TestLists through ViewModelBase in the static constructor, and IsRemoteExecutionEnabled reads
 * the standalone host's scheduling manager, subscribing once to its connection changes so bindings
 * refresh when the server connection changes.
 */
using System.Windows;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;

using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestListsViewModel : ViewModelBase<TestListsViewModel>
    {
        static TestListsViewModel()
        {
            ViewModelBase<TestListsViewModel>.AddPropertyDependencies(
                vm => vm.TestLists, vm => vm.HasTestLists);
        }

        private ObservableCollection<TestListNode> _testLists = new ObservableCollection<TestListNode>();
        public ObservableCollection<TestListNode> TestLists
        {
            get { return _testLists; }
            set
            {
                SetProperty(ref _testLists, value, () => TestLists);
            }
        }

        private ObservableCollection<LightTest> _tests = new ObservableCollection<LightTest>();
       
        public ObservableCollection<LightTest> Tests
        {
            get { return _tests; }
            set
            {
                SetProperty(ref _tests, value, () => Tests);
            }
        }

        public bool HasTestLists
        {
            // False for a null collection as well as an empty one.
            get { return !_testLists.IsNullOrEmpty(); }
        }

        bool _bAreListsLoaded;
        public bool AreListsLoaded
        {
            get { return _bAreListsLoaded; }
            set { SetProperty(ref _bAreListsLoaded, value, () => AreListsLoaded); }
        }

        public bool IsRemoteExecutionEnabled
        {
            get
            {
                if (Orchestrator.Current == null || Orchestrator.Current.Project == null)
                {
                    return false;
                }

                // The project check uses Project while the host comes from UIProject; any
                // UIProject that is not a StandaloneHost yields false.
                StandaloneHost host = Orchestrator.Current.UIProject as StandaloneHost;
                if (host != null)
                {
                    // The getter runs on each binding read, so this flag keeps the handler from
                    // being attached more than once.
                    if (!_isConnectionStateSubscribed)
                    {
                        _isConnectionStateSubscribed = true;
                        host.SchedulingManager.ConnectionStateChanged += OnConnectionStateChanged;
                    }

                    return host.SchedulingManager.IsConnectedToServer;
                }

                return false;
            }
        }

        void OnConnectionStateChanged()
        {
            this.OnPropertyChanged("IsRemoteExecutionEnabled");
        }

        private bool _isConnectionStateSubscribed;
    }
}
