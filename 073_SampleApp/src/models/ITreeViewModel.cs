/*
 * Contract for a change-notifying tree node that links to its parent and holds its children as the
 * same interface type.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SampleApp.models
{
    public interface ITreeViewModel : INotifyPropertyChanged
    {
        ITreeViewModel ParentNode { get; set; }
        string Name { get; set; }
        bool IsSubTreeOpen { get; set; }
        ObservableCollection<ITreeViewModel> SubItems { get; set; }
        
        bool IsFolder { get; set; }
    }

}
