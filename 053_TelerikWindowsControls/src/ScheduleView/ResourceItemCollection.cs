using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The resources of one resource type offered in the appointment dialog; each item knows its collection.
    /// </summary>
    public class ResourceItemCollection : ObservableCollection<ResourceItem>
    {
        protected override void InsertItem(int index, ResourceItem item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
        }
    }
}
