/*
 * Bindable node of the navigator tree. Each setter stores its value and raises PropertyChanged
 * with the property's name, so a bound tree view refreshes. Text and ToolTip are read-only views
 * of Name, and changes inside the child collection are forwarded as a SubItems change.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SampleApp.models
{
    public class NavigatorTreeModel : ITreeViewModel, INotifyPropertyChanged
    {
        private string _guid;
        private string _viewService;
        /// <summary>
        /// Created inline so the constructor can subscribe to it before any children are added.
        /// </summary>
        private ObservableCollection<ITreeViewModel> _subItems = new ObservableCollection<ITreeViewModel>();
        private bool _isExpanded;
        private string _name;
        private ITreeViewModel _parentNode;
        private bool _isSubTreeOpen;
        private bool _isFolder;

        public NavigatorTreeModel(ITreeViewModel parent)
        {
            // ParentNode is null for top-level nodes, because GetNodes passes null for the
            // document root's children.
            ParentNode = parent;
           
            // Only this initial collection is subscribed; a collection assigned later through the
            // setter does not forward its changes.
            SubItems.CollectionChanged += SubItemsCollectionChanged;
        }

        public string Guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
                NotifyPropertyChanged("Guid");
            }
        }

        public string ViewService
        {
            get { return _viewService; }
            set
            {
                _viewService = value;
                NotifyPropertyChanged("ViewService");
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                NotifyPropertyChanged("IsExpanded");
            }
        }

        public ObservableCollection<ITreeViewModel> SubItems
        {
            get { return _subItems; }
            set
            {
                _subItems = value;
                NotifyPropertyChanged("SubItems");
            }
        }

        /// <summary>
        /// Any add, remove or reset in the child list is reported as a change to SubItems itself.
        /// </summary>
        private void SubItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("SubItems");
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyPropertyChanged("Name");
                // Text and ToolTip return Name and have no setters of their own, so their changes
                // are announced here.
                NotifyPropertyChanged("Text");
                NotifyPropertyChanged("ToolTip");
            }
        }

        public ITreeViewModel ParentNode
        {
            get { return _parentNode; }
            set
            {
                _parentNode = value;
                NotifyPropertyChanged("ParentNode");
            }
        }

        public bool IsSubTreeOpen
        {
            get { return _isSubTreeOpen; }
            set
            {
                _isSubTreeOpen = value;
                NotifyPropertyChanged("IsSubTreeOpen");
            }
        }

        public string Text { get { return Name; } }


        public string ToolTip
        {
            get
            {
                return Name;
            }
        }

        public bool IsFolder
        {
            get { return _isFolder; }
            set
            {
                _isFolder = value;
                NotifyPropertyChanged("IsFolder"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached, since invoking a null event would
        /// throw NullReferenceException.
        /// </summary>
        internal void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
