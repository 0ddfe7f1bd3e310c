/*
 * Mirrors a keyed collection as a tree node whose children are built by subclasses in AddItem. The
 * constructor subscribes to the collection's add and remove events, and Dispose unsubscribes them
 * and disposes each child node. PopulateNode must be called separately to create nodes for items
 * already present. The node tracks whether it is empty and raises OnEmptyStateChanged only on
 * transitions, which parent nodes use to show or hide it.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    using System;
    using System.Windows.Forms;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal abstract class BaseCollectionTreeNode<Tkey, TItem>
        : ParentedTreeNode, IDisposable
        where TItem : IElementValidate
    {
        private BaseKeyedCollection<Tkey, TItem> _containedCollection;
        private bool _isEmpty;

        //************************************************************************

        public BaseCollectionTreeNode(BaseKeyedCollection<Tkey, TItem> collection, string text)
        {
            this.Text = text;

            collection.ItemAdded += new EventHandler<KeyedElementsCollectionEventArgs<TItem>>(collection_ItemAdded);
            collection.ItemRemoved += new EventHandler<KeyedElementsCollectionEventArgs<TItem>>(collection_ItemRemoved);
            this._containedCollection = collection;
            // Starts empty whatever the collection holds; the flag flips when an item is added.
            this._isEmpty = true;
        }

        //************************************************************************

        public void PopulateNode()
        {
            PopulateNode(this._containedCollection);
        }

        //************************************************************************

        void collection_ItemAdded(object sender, KeyedElementsCollectionEventArgs<TItem> e)
        {
            // Subclass overrides of AddItem may skip the base, so the empty-to-filled transition
            // is also handled here.
            AddItem(e.Item);

            if (this._isEmpty)
            {
                this._isEmpty = false;
                OnEmptyStateChanged(false);
            }
        }

        //************************************************************************

        void collection_ItemRemoved(object sender, KeyedElementsCollectionEventArgs<TItem> e)
        {
            // Page collections are skipped because PagesNode removes page nodes itself, through
            // its own handler and node store.
            if (typeof(TItem) != typeof(PageElements))
            {
                // The event key is used as a child position, so the order of child nodes must
                // match the collection's order.
                this.Nodes.RemoveAt(e.Key);

                if (this.Nodes.Count == 0 && !this._isEmpty)
                {
                    this._isEmpty = true;
                    OnEmptyStateChanged(this._isEmpty);
                }
            }
        }

        //************************************************************************

        public BaseKeyedCollection<Tkey, TItem> ContainedCollection
        {
            get
            {
                return this._containedCollection;
            }
        }

        //************************************************************************

        public virtual void PopulateNode(BaseKeyedCollection<Tkey, TItem> collection)
        {
            foreach (TItem item in collection)
            {
                AddItem(item);
                //when populating, the node name is the same as the index (0,1,2,etc..)
                int index = this.Nodes.Count - 1;
                this.Nodes[index].Name = index.ToString();
            }
        }

        //************************************************************************

        public virtual void AddItem(TItem item)
        {
            if (this._isEmpty)
            {
                this._isEmpty = false;
                OnEmptyStateChanged(this._isEmpty);
            }
        }

        //************************************************************************

        #region IDisposable Members

        public virtual void Dispose()
        {
            this._containedCollection.ItemAdded -= new EventHandler<KeyedElementsCollectionEventArgs<TItem>>(collection_ItemAdded);
            this._containedCollection.ItemRemoved -= new EventHandler<KeyedElementsCollectionEventArgs<TItem>>(collection_ItemRemoved);

            // Each child node must implement IDisposable, or this cast throws
            // InvalidCastException.
            foreach (TreeNode node in this.Nodes)
            {
                ((IDisposable)node).Dispose();
            }
        }

        #endregion

        //************************************************************************
    }
}
