/*
 * An observable list of resource types that adds only two constructors, one empty and one seeded
 * from an existing sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls
{
    public class ResourceTypeCollection : ObservableCollection<IResourceType>
    {
        public ResourceTypeCollection()
        {
        }

        public ResourceTypeCollection(IEnumerable<IResourceType> collection)
            : base(collection)
        {
        }
    }
}
