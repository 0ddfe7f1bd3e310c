using System.Collections;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The view of a tree list's root items.
    /// </summary>
    public partial class HierarchicalCollectionView : QueryableCollectionView
    {
        public HierarchicalCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection)
        {
        }
    }

    /// <summary>
    /// The view of the children of one tree list item.
    /// </summary>
    public partial class HierarchicalChildCollectionView : QueryableCollectionView
    {
        public HierarchicalChildCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection)
        {
        }
    }
}
