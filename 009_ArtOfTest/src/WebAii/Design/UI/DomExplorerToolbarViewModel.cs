/*
 * Holds the explorer toolbar's bindable state: display mode flags, the host nodes the controller
 * fills, the view dropdown's label and icon, and whether search navigation is enabled. Each setter
 * raises PropertyChanged only when the value actually changes. Any change to the host collection
 * re-notifies IsSingleHostAvailable and HostName, whose values follow from it.
 */
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class DomExplorerToolbarViewModel : ViewModelBase
    {
        bool _toobarFullMode;
        bool _checkBoxesTreeMode;
        /// <summary>
        /// Created once and never replaced, so the handler attached in the constructor stays
        /// attached for the object's life.
        /// </summary>
        readonly ObservableCollection<HostTreeNode> _displayedHosts = new ObservableCollection<HostTreeNode>();
        string _domViewDropDownSelectedItemText;
        string _domViewDropDownSelectedItemIconSource;
        bool _isSearchResultNextButtonEnabled;
        bool _isSearchResultPreviousButtonEnabled;

        public DomExplorerToolbarViewModel()
        {
            _displayedHosts.CollectionChanged += _displayedHosts_CollectionChanged;
            // Initial dropdown label and icon, set through the properties so change notifications
            // fire.
            DomViewDropDownSelectedItemText = "DOM View";
            DomViewDropDownSelectedItemIconSource = "../../resources/dom-tree.png";
        }

        /// <summary>
        /// Raised for every add, remove or clear, so bindings on these properties re-read after the
        /// controller edits the list.
        /// </summary>
        void _displayedHosts_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsSingleHostAvailable");
            OnPropertyChanged("HostName");
        }

        public bool ToolbarFullMode
        {
            get
            {
                return _toobarFullMode;
            }
            set
            {
                if(_toobarFullMode != value)
                {
                    _toobarFullMode = value;
                    OnPropertyChanged("ToolbarFullMode");
                }
            }
        }

        public bool CheckBoxesTreeMode
        {
            get
            {
                return _checkBoxesTreeMode;
            }
            set
            {
                if (_checkBoxesTreeMode != value)
                {
                    _checkBoxesTreeMode = value;
                    OnPropertyChanged("CheckBoxesTreeMode");
                }
            }
        }

        /// <summary>
        /// The controller adds and clears hosts here; with no setter, bindings see updates only
        /// through collection notifications.
        /// </summary>
        internal ObservableCollection<HostTreeNode> DisplayHosts
        {
            get
            {
                return _displayedHosts;
            }
        }

        /// <summary>
        /// True only with exactly one host; zero or several hosts both give false.
        /// </summary>
        public bool IsSingleHostAvailable
        {
            get
            {
                return _displayedHosts.Count == 1;
            }
        }
        
        public string DomViewDropDownSelectedItemText 
        { 
            get
            {
                return _domViewDropDownSelectedItemText;
            }
            set
            {
                if(_domViewDropDownSelectedItemText != value)
                {
                    _domViewDropDownSelectedItemText = value;
                    OnPropertyChanged("DomViewDropDownSelectedItemText");
                }
            }
        }
        public string DomViewDropDownSelectedItemIconSource 
        { 
            get
            {
                return _domViewDropDownSelectedItemIconSource;
            }
            set
            {
                if(_domViewDropDownSelectedItemIconSource != value)
                {
                    _domViewDropDownSelectedItemIconSource = value;
                    OnPropertyChanged("DomViewDropDownSelectedItemIconSource");
                }
            }
        }

        /// <summary>
        /// The controller sets this together with the previous button: both on when a search has
        /// results, both off otherwise.
        /// </summary>
        public bool IsSearchResultNextButtonEnabled
        {
            get { return _isSearchResultNextButtonEnabled; }
            set
            {
                if (_isSearchResultNextButtonEnabled != value)
                {
                    _isSearchResultNextButtonEnabled = value;
                    OnPropertyChanged("IsSearchResultNextButtonEnabled");
                }
            }
        }
        public bool IsSearchResultPreviousButtonEnabled
        {
            get { return _isSearchResultPreviousButtonEnabled; }
            set
            {
                if (_isSearchResultPreviousButtonEnabled != value)
                {
                    _isSearchResultPreviousButtonEnabled = value;
                    OnPropertyChanged("IsSearchResultPreviousButtonEnabled");
                }
            }
        }
    }
}
