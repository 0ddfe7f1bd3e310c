using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The data items a control shows, in order.
    /// </summary>
    public class DataItemCollection : ObservableCollection<object>
    {
    }
}
