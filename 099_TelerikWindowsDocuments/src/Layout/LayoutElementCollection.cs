using System;
using System.Collections;
using System.Collections.Generic;
using Telerik.Windows.Documents.DocumentStructure;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The child boxes of a container box. It keeps no list of its own: it reads and changes
    /// the owner's range in the box list of its <see cref="DocumentStructureCollection"/>.
    /// </summary>
    public class LayoutElementCollection : IEnumerable<LayoutBox>
    {
        private readonly LayoutBox owner;
        private readonly DocumentStructureCollection collection;

        public LayoutElementCollection(LayoutBox owner, DocumentStructureCollection collection)
        {
            this.owner = owner;
            this.collection = collection;
        }

        /// <summary>
        /// Gets the collection that changes go through: the owner's current one.
        /// </summary>
        private DocumentStructureCollection Collection
        {
            get
            {
                return this.owner != null && this.owner.DocumentCollection != null ? this.owner.DocumentCollection : this.collection;
            }
        }

        public virtual LayoutBox First
        {
            get
            {
                return DocumentStructureCollection.GetFirstChild(this.owner);
            }
        }

        public virtual LayoutBox Last
        {
            get
            {
                return DocumentStructureCollection.GetLastChild(this.owner);
            }
        }

        public virtual bool HasChildren
        {
            get
            {
                return DocumentStructureCollection.HasChildren(this.owner);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return !this.HasChildren;
            }
        }

        public virtual int Count
        {
            get
            {
                return DocumentStructureCollection.GetChildrenCount(this.owner);
            }
        }

        public virtual void Add(LayoutBox child)
        {
            this.Collection.AddChild(this.owner, child);
        }

        /// <summary>
        /// Puts the leaf <paramref name="newBox"/> right after <paramref name="box"/>.
        /// </summary>
        public virtual void AddLeafChildBox(LayoutBox box, LayoutBox newBox)
        {
            this.Collection.AddLeafSiblingAfter(box, newBox);
        }

        public virtual void AddBefore(LayoutBox box, LayoutBox newBox)
        {
            this.Collection.AddSiblingBefore(box, newBox);
        }

        public virtual void AddAfter(LayoutBox box, LayoutBox newBox)
        {
            this.Collection.AddSiblingAfter(box, newBox);
        }

        public virtual void Remove(LayoutBox child)
        {
            this.Collection.RemoveChild(child);
        }

        public virtual IEnumerator<LayoutBox> GetEnumerator()
        {
            for (LayoutBox child = DocumentStructureCollection.GetFirstChild(this.owner); child != null; child = DocumentStructureCollection.GetNextSibling(child))
            {
                yield return child;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// The children of a leaf box: always empty, and nothing can be added.
    /// </summary>
    internal class LeafLayoutBoxEmptyLayoutElementCollection : LayoutElementCollection
    {
        public LeafLayoutBoxEmptyLayoutElementCollection(DocumentStructureCollection collection)
            : base(null, collection)
        {
        }

        public override LayoutBox First
        {
            get
            {
                return null;
            }
        }

        public override LayoutBox Last
        {
            get
            {
                return null;
            }
        }

        public override bool HasChildren
        {
            get
            {
                return false;
            }
        }

        public override int Count
        {
            get
            {
                return 0;
            }
        }

        public override void Add(LayoutBox child)
        {
            throw new InvalidOperationException("A leaf box has no children.");
        }

        public override void AddLeafChildBox(LayoutBox box, LayoutBox newBox)
        {
            throw new InvalidOperationException("A leaf box has no children.");
        }

        public override void AddBefore(LayoutBox box, LayoutBox newBox)
        {
            throw new InvalidOperationException("A leaf box has no children.");
        }

        public override void AddAfter(LayoutBox box, LayoutBox newBox)
        {
            throw new InvalidOperationException("A leaf box has no children.");
        }

        public override void Remove(LayoutBox child)
        {
            throw new InvalidOperationException("A leaf box has no children.");
        }

        public override IEnumerator<LayoutBox> GetEnumerator()
        {
            yield break;
        }
    }
}
