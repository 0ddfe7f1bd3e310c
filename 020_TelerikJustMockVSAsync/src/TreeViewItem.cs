/*
 * A plain tree node with a label, expansion flag, child items and a parent link that the add,
 * insert and remove methods keep in step with the child list.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.JustMock.VS.Async
{
    public class TreeViewItem
    {
        public string Text { get; set; }

        public bool IsExpanded { get; set; }

        public TreeViewItem Parent { get; private set; }
        public ObservableCollection<TreeViewItem> Items { get; private set; }

        public TreeViewItem()
        {
            this.Parent = null;
            this.Items = new ObservableCollection<TreeViewItem>();
        }

        public int AddItem(TreeViewItem item)
        {
            item.Parent = this;
            this.Items.Add(item);
            // The returned index is where the item now sits; IndexOf finds the first occurrence,
            // so an item added twice reports its earlier position.
            return this.Items.IndexOf(item);
        }

        public int Insert(int itemIndex, TreeViewItem item)
        {
            item.Parent = this;
            this.Items.Insert(itemIndex, item);
            return this.Items.IndexOf(item);
        }

        public TreeViewItem GetAt(int itemIndex)
        {
            // Out-of-range indexes, including -1, return null instead of throwing.
            return this.Items.ElementAtOrDefault(itemIndex);
        }

        public void RemoveItem(TreeViewItem item)
        {
            // Parent is cleared only when the item really was a child, so removing a stranger
            // leaves its link alone.
            if (this.Items.Remove(item))
            {
                item.Parent = null;
            }
        }

        public void RemoveAt(int itemIndex)
        {
            TreeViewItem item = this.Items.ElementAtOrDefault(itemIndex);
            if (item != null)
            {
                this.RemoveItem(item);
            }
        }
    }
}
