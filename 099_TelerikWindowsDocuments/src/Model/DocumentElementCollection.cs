/*
 * Exposes the children of one owner element as a collection without keeping a list of its own: the
 * children are layout boxes under the owner's first layout box in a DocumentStructureCollection
 * tree. Each add, detach, remove or clear edits that tree, sets or clears the child's Parent,
 * invalidates the owner's layout and then notifies the root document, if there is one. Enumeration
 * and Count read the tree on every call, so they follow its current shape.
 */
namespace Telerik.Windows.Documents.Model
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Layout;

    /// <summary>
    /// Represents a collection of document elements.
    /// </summary>
    public class DocumentElementCollection : ICollection<DocumentElement>
    {
        /// <summary>
        /// The element whose first layout box roots the children; it is set only in the constructor
        /// and used by every member.
        /// </summary>
        private DocumentElement owner;

        internal DocumentElement Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Gets the first layout box of the first document element in the collection.
        /// </summary>
        public LayoutBox First
        {
            get
            {
                // Returns the first child box of the owner's first layout box, not a document
                // element; GetEnumerator starts its walk from this same box.
                return Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.GetFirstChild(this.owner.FirstLayoutBox);
            }
        }

        public DocumentElementCollection(DocumentElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Should be called when a sub paragraph is added/removed.
        /// </summary>
        private void CallOnDocumentCollectionChanged()
        {
            // An owner not yet placed in a document has no root, and the notification is then
            // skipped.
            RadDocument document = this.owner.GetRootDocument();

            if (document != null)
            {
                document.CallOnDocumentCollectionChanged();
            }
        }
    
        /// <summary>
        /// Adds a document element to the end of the current collection.
        /// </summary>
        public void Add(DocumentElement item)
        {
            var documentCollection = this.GetDocumentStructureCollection();

            // Only the item's first layout box is linked in under the owner's first layout box.
            documentCollection.AddChild(this.owner.FirstLayoutBox, item.FirstLayoutBox);

            // Detach and Remove accept an item only when its Parent is this owner, so without this
            // the item could not be taken out again.
            item.Parent = this.owner;

            // Every mutator ends with these two calls; a new mutator without them would leave
            // stale layout and send no change notification.
            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();
        }

        public void AddBefore(DocumentElement item, DocumentElement newItem)
        {
            var documentCollection = this.GetDocumentStructureCollection();

            // newItem goes directly before the existing item's first layout box, so it precedes
            // all of that item's boxes.
            documentCollection.AddSiblingBefore(item.FirstLayoutBox, newItem.FirstLayoutBox);

            newItem.Parent = this.owner;

            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();
        }

        public void AddAfter(DocumentElement item, DocumentElement newItem)
        {
            var documentCollection = this.GetDocumentStructureCollection();

            LayoutBox lastAssociatedLayoutBox = null;

            // An element can own several layout boxes; using the last one puts newItem after all
            // of them, e.g. after A2 when item has boxes A1 and A2.
            foreach (LayoutBox associatedLayoutBox in item.GetAssociatedLayoutBoxes())
            {
                lastAssociatedLayoutBox = associatedLayoutBox;
            }

            documentCollection.AddSiblingAfter(lastAssociatedLayoutBox, newItem.FirstLayoutBox);

            newItem.Parent = this.owner;

            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();
        }

        public bool Detach(DocumentElement item)
        {
            // An item owned by another element, or by none, is refused with false and the tree is
            // left untouched.
            if (item.Parent != this.owner)
            {
                return false;
            }

            // Unlike Remove, this unhooks only the item's first layout box and does not walk its
            // further boxes.
            Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.Detach(item.FirstLayoutBox);

            item.Parent = null;

            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();

            return true;
        }

        /// <summary>
        /// Removes document element from collection.
        /// </summary>
        public bool Remove(DocumentElement item)
        {
            if (item.Parent != this.owner)
            {
                return false;
            }

            LayoutBox firstItemLayoutBox = item.FirstLayoutBox;
            LayoutBox currentItemLayoutBox = firstItemLayoutBox;
            // Removes the run of consecutive siblings belonging to item, stopping at the first box
            // of another element or at the end: for siblings A1, A2, B1 where A is item, A1 and A2
            // go and B1 stays.
            while (currentItemLayoutBox != null && currentItemLayoutBox.AssociatedDocumentElement == item)
            {
                LayoutBox toRemoveLayoutBox = currentItemLayoutBox;
                // The next sibling is read before removal, so the walk does not rely on links of a
                // box that has just left the tree.
                currentItemLayoutBox = Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.GetNextSibling(currentItemLayoutBox);

                // Inline boxes remove themselves through their own Remove; any other box is taken
                // out through the DocumentCollection it belongs to.
                if (toRemoveLayoutBox is InlineLayoutBox)
                {
                    ((InlineLayoutBox)toRemoveLayoutBox).Remove();
                }
                else
                {
                    toRemoveLayoutBox.DocumentCollection.RemoveChild(toRemoveLayoutBox);
                }
            }

            item.Parent = null;

            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();

            return true;
        }

        public void Clear()
        {
            // Containers are merged first, and only when the owner's box belongs to a document.
            if (owner.FirstLayoutBox.GetRootDocument() != null)
            {
                owner.FirstLayoutBox.DocumentCollection.MergeContainers();
            }

            var documentCollection = this.GetDocumentStructureCollection();

            documentCollection.ClearChildren(this.owner.FirstLayoutBox);

            this.owner.InvalidateAssociatedBoxesLayout();
            this.CallOnDocumentCollectionChanged();
        }

        private Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection GetDocumentStructureCollection()
        {
            var collection = new Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection(this.owner.FirstLayoutBox);
            return collection;
        }

        /// <summary>
        /// Determines whether the current collection contains a specific value.
        /// </summary>
        public bool Contains(DocumentElement item)
        {
            // Contains, CopyTo and IsReadOnly all throw NotSupportedException, so ICollection code
            // that relies on them fails here.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Copies the elements of the current collection to an array, starting at a particular array index.
        /// </summary>
        public void CopyTo(DocumentElement[] array, int arrayIndex)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Gets the number of document elements contained in the current collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Enumerates every child on each call; IsEmpty answers emptiness without that
                // walk.
                return this.GetChildrenCount();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return !Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.HasChildren(this.owner.FirstLayoutBox);
            }
        }

        /// <summary>
        /// Gets the number of document elements contained in the current collection.
        /// </summary>
        private int GetChildrenCount()
        {
            int count = 0;

            foreach (DocumentElement element in this)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Gets a value indicating whether the underlying collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<DocumentElement> GetEnumerator()
        {
            LayoutBox layoutBox = Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.GetFirstChild(this.owner.FirstLayoutBox);

            if (layoutBox != null)
            {
                LayoutBox currentBox = layoutBox;
                DocumentElement currentDocumentElement = null;

                while (currentBox != null)
                {
                    // Consecutive boxes of one element yield that element once: boxes A1, A2, B1
                    // yield A, then B.
                    if (currentDocumentElement != currentBox.AssociatedDocumentElement)
                    {
                        currentDocumentElement = currentBox.AssociatedDocumentElement;

                        yield return currentDocumentElement;
                    }

                    currentBox = Telerik.Windows.Documents.DocumentStructure.DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel(currentBox, this.owner);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
