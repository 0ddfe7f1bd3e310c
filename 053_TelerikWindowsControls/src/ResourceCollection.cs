/*
 * Keeps a shared type name in sync across an observable list of resources. Setting ResourceType
 * writes it to every current item, and each inserted or replacing item is stamped with it as it
 * enters. While the collection's type is null, incoming items keep their own type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls
{
    public class ResourceCollection : ObservableCollection<IResource>
    {
        public ResourceCollection()
        {
        }

        public ResourceCollection(IEnumerable<IResource> collection)
            : base(collection)
        {
        }

        private string resourceType;

        public string ResourceType
        {
            get
            {
                return this.resourceType;
            }
            set
            {
                if (this.resourceType != value)
                {
                    this.resourceType = value;

                    foreach (IResource item in this)
                    {
                        item.ResourceType = value;
                    }
                }
            }
        }


        protected override void InsertItem(int index, IResource item)
        {
            // The base call raises CollectionChanged first, so handlers see the item before its
            // type is overwritten.
            base.InsertItem(index, item);
            if (item != null)
            {
                item.ResourceType = this.ResourceType ?? item.ResourceType;
            }
        }

        protected override void SetItem(int index, IResource item)
        {
            base.SetItem(index, item);
            if (item != null)
            {
                item.ResourceType = this.ResourceType ?? item.ResourceType;
            }
        }
    }
}
