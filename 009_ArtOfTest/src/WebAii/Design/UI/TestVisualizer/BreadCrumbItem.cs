using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// One level of a breadcrumb (the storyboard's and the results view's): its text, the data of the level it leads
    /// back to and the command that drills up to it; the current level's crumb is disabled, and a crumb's ZIndex orders
    /// how the crumbs overlap.
    /// </summary>
    public class BreadCrumbItem : INotifyPropertyChanged
    {
        private string _content;
        private bool _isEnabled = true;
        private int _zIndex;

        public BreadCrumbItem(string content, ICommand command)
            : this(content, null, command)
        {
        }

        public BreadCrumbItem(string content, object data, ICommand command)
        {
            _content = content;
            Data = data;
            Command = command;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Content
        {
            get { return _content; }
            set { _content = value; OnPropertyChanged("Content"); }
        }

        public object Data { get; private set; }

        public ICommand Command { get; private set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public int ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; OnPropertyChanged("ZIndex"); }
        }

        /// <summary>
        /// The level's data as T, or T's default when it is none or another type.
        /// </summary>
        public T GetData<T>()
        {
            return Data is T ? (T)Data : default(T);
        }

        public override string ToString()
        {
            return _content;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
