/*
 * Marks tree nodes that stand for mock repositories; it adds nothing to TreeViewItem.
 */
namespace Telerik.JustMock.VS.Async
{
    internal class RepositoryTreeViewItem : TreeViewItem
    {
        internal RepositoryTreeViewItem()
        {
        }
    }
}
