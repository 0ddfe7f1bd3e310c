/*
 * Observable collection of GroupDescription items, adding no members of its own.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    public class GroupDescriptionCollection : ObservableCollection<GroupDescription>
    {
    }
}
