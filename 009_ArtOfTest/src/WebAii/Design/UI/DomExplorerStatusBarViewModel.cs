using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// View model of the DOM explorer's status line (what it is loading, how many search results it has).
    /// </summary>
    public class DomExplorerStatusBarViewModel : ViewModelBase
    {
        string _statusText;

        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                if (_statusText != value)
                {
                    _statusText = value;
                    OnPropertyChanged("StatusText");
                }
            }
        }
    }
}
