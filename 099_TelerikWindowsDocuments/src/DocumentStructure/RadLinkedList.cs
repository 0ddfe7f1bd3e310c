/*
 * Keeps a doubly linked list in which callers hold node references and splice single nodes or
 * whole runs of nodes in place. It stores only head and tail pointers and no element count.
 * Single-node inserts and removals fix the neighbours' Previous/Next links and move head or tail
 * when the change touches an end. Range operations relink only the two outer ends of a run, which
 * must already be linked internally. MoveNodes detaches a run from one list and appends it to this
 * one, and enumeration walks Next links from the head through a struct enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.DocumentStructure
{
    public class RadLinkedList<T> : ICollection<T>, IEnumerable<T>, ICollection, IEnumerable
    {
        /// <summary>
        /// The operations below set and clear head and tail together. IsEmpty tests only head, so
        /// an end left set on its own would make IsEmpty and Last disagree.
        /// </summary>
        private RadLinkedListNode<T> head;
        private RadLinkedListNode<T> tail;

        public RadLinkedListNode<T> First
        {
            get { return this.head; }
        }

        public RadLinkedListNode<T> Last
        {
            get { return this.tail; }
        }

        public bool IsEmpty
        {
            get { return this.head == null; }
        }

        public RadLinkedList()
        {
        }

        internal RadLinkedList(RadLinkedListNode<T> head, RadLinkedListNode<T> tail)
        {
            this.head = head;
            this.tail = tail;
        }

        public RadLinkedListNode<T> AddBefore(RadLinkedListNode<T> node, T value)
        {
            RadLinkedListNode<T> newNode = new RadLinkedListNode<T>(value);
            return this.AddBefore(node, newNode);
        }

        /// <summary>
        /// Links newNode between node and node's old predecessor, and newNode becomes the head when
        /// node was the head. The tail never changes here, because node stays after newNode.
        /// Neither argument is checked, so node must already be in this list and newNode must not
        /// be linked elsewhere.
        /// </summary>
        public RadLinkedListNode<T> AddBefore(RadLinkedListNode<T> node, RadLinkedListNode<T> newNode)
        {
            newNode.Next = node;
            newNode.Previous = node.Previous;

            if (newNode.Previous != null)
            {
                newNode.Previous.Next = newNode;
            }
            else
            {
                this.head = newNode;
            }

            node.Previous = newNode;
            return newNode;
        }

        /// <summary>
        /// Splices an already linked run rangeStartNode..rangeEndNode in front of node, writing
        /// only the run's two outer links, so inner nodes are never visited. Example: list A-C, run
        /// X-Y and node C give A-X-Y-C; with node A the run's start becomes the new head.
        /// </summary>
        public void AddRangeBefore(RadLinkedListNode<T> node, RadLinkedListNode<T> rangeStartNode, RadLinkedListNode<T> rangeEndNode)
        {
            rangeEndNode.Next = node;
            rangeStartNode.Previous = node.Previous;
            if (rangeStartNode.Previous != null)
            {
                rangeStartNode.Previous.Next = rangeStartNode;
            }
            else
            {
                this.head = rangeStartNode;
            }

            node.Previous = rangeEndNode;
        }

        /// <summary>
        /// Mirrors AddRangeBefore on the other side: the run goes after node, and rangeEndNode
        /// becomes the tail when node had no successor.
        /// </summary>
        public void AddRangeAfter(RadLinkedListNode<T> node, RadLinkedListNode<T> rangeStartNode, RadLinkedListNode<T> rangeEndNode)
        {
            rangeStartNode.Previous = node;
            rangeEndNode.Next = node.Next;
            if (rangeEndNode.Next != null)
            {
                rangeEndNode.Next.Previous = rangeEndNode;
            }
            else
            {
                this.tail = rangeEndNode;
            }
            node.Next = rangeStartNode;
        }

        public RadLinkedListNode<T> AddAfter(RadLinkedListNode<T> node, T value)
        {
            RadLinkedListNode<T> newNode = new RadLinkedListNode<T>(value);
            return this.AddAfter(node, newNode);
        }

        /// <summary>
        /// newNode becomes the tail only when node had no successor; the head never changes because
        /// node stays in front.
        /// </summary>
        public RadLinkedListNode<T> AddAfter(RadLinkedListNode<T> node, RadLinkedListNode<T> newNode)
        {
            newNode.Next = node.Next;
            newNode.Previous = node;

            if (newNode.Next != null)
            {
                newNode.Next.Previous = newNode;
            }
            else
            {
                this.tail = newNode;
            }

            node.Next = newNode;
            return newNode;
        }

        /// <summary>
        /// Bridges node's neighbours over it and moves head or tail when node was at an end, so
        /// removing the only node leaves both null. The node's links are read before it is handed
        /// to its own Invalidate.
        /// </summary>
        public void Remove(RadLinkedListNode<T> node)
        {
            if (node.Previous != null)
            {
                node.Previous.Next = node.Next;
            }
            else
            {
                this.head = node.Next;
            }

            if (node.Next != null)
            {
                node.Next.Previous = node.Previous;
            }
            else
            {
                this.tail = node.Previous;
            }

            node.Invalidate();
        }

        public RadLinkedListNode<T> AddFirst(T value)
        {
            RadLinkedListNode<T> newNode = new RadLinkedListNode<T>(value);
            return this.AddFirst(newNode);
        }

        /// <summary>
        /// Only null is rejected. In the non-empty branch the node's Previous is not reset, so
        /// callers pass a fresh or detached node.
        /// </summary>
        public RadLinkedListNode<T> AddFirst(RadLinkedListNode<T> node)
        {
            this.ValidateNode(node);

            if (this.IsEmpty)
            {
                this.head = node;
                this.tail = node;
            }
            else
            {
                this.head.Previous = node;
                node.Next = this.head;
                this.head = node;
            }

            return node;
        }

        public RadLinkedListNode<T> AddLast(T value)
        {
            RadLinkedListNode<T> newNode = new RadLinkedListNode<T>(value);
            return this.AddLast(newNode);
        }

        public RadLinkedListNode<T> AddLast(RadLinkedListNode<T> node)
        {
            this.ValidateNode(node);

            if (this.IsEmpty)
            {
                this.head = node;
                this.tail = node;
            }
            else
            {
                this.tail.Next = node;
                node.Previous = this.tail;
                this.tail = node;
            }

            return node;
        }

        public void MoveNodes(RadLinkedList<T> fromList, RadLinkedListNode<T> fromNode)
        {
            this.MoveNodes(fromList, fromNode, fromList.Last);
        }

        /// <summary>
        /// Cuts fromNode..toNode out of fromList and appends the run after this list's tail.
        /// Example: fromList A-B-C-D, this list empty, run B..C: A.Next becomes D, D.Previous
        /// becomes A, the run's outer links are cleared, and this list becomes B-C. fromNode must
        /// come before or equal toNode in fromList, which is not checked.
        /// </summary>
        public void MoveNodes(RadLinkedList<T> fromList, RadLinkedListNode<T> fromNode, RadLinkedListNode<T> toNode)
        {
            if (fromNode == null || toNode == null)
            {
                throw new ArgumentNullException("fromNode || toNode");
            }

            // These head and tail updates read toNode.Next and fromNode.Previous, so they must run
            // before those links are cleared below.
            if (fromList.head == fromNode)
            {
                fromList.head = toNode.Next;
            }

            if (fromList.tail == toNode)
            {
                fromList.tail = fromNode.Previous;
            }

            if (fromNode.Previous != null)
            {
                fromNode.Previous.Next = toNode.Next;
            }

            if (toNode.Next != null)
            {
                toNode.Next.Previous = fromNode.Previous;
            }

            fromNode.Previous = null;
            toNode.Next = null;

            // An empty target takes the run as both of its ends; otherwise the run is hooked after
            // the current tail.
            if (this.IsEmpty)
            {
                this.head = fromNode;
                this.tail = toNode;
                return;
            }

            this.tail.Next = fromNode;
            fromNode.Previous = this.tail;
            this.tail = toNode;
        }

        public void RemoveFirst()
        {
            if (this.IsEmpty)
            {
                throw new InvalidOperationException("RadLinkedListEmpty");
            }

            // When advancing the head empties the list, tail is cleared as well so IsEmpty and
            // Last agree.
            this.head = this.head.Next;

            if (this.head == null)
            {
                this.tail = null;
            }
            else
            {
                this.head.Previous = null;
            }
        }

        public void RemoveLast()
        {
            if (this.IsEmpty)
            {
                throw new InvalidOperationException("RadLinkedListEmpty");
            }

            this.tail = this.tail.Previous;

            if (this.tail == null)
            {
                this.head = null;
            }
            else
            {
                this.tail.Next = null;
            }
        }

        /// <summary>
        /// Unlinks rangeHead..rangeTail without visiting the inner nodes, then clears the run's
        /// outer links so the run can be spliced in again with AddRangeBefore or AddRangeAfter.
        /// Unless rangeHead is the head, it must have a Previous node, because that link is written
        /// directly.
        /// </summary>
        public void RemoveRange(RadLinkedListNode<T> rangeHead, RadLinkedListNode<T> rangeTail)
        {
            if (rangeHead == this.head)
            {
                this.head = rangeTail.Next;
            }
            else
            {
                rangeHead.Previous.Next = rangeTail.Next;
            }

            if (rangeTail == this.tail)
            {
                this.tail = rangeHead.Previous;
            }
            else
            {
                rangeTail.Next.Previous = rangeHead.Previous;
            }

            rangeHead.Previous = null;
            rangeTail.Next = null;
        }

        private void ValidateNode(RadLinkedListNode<T> node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
        }

        #region ICollection<T>

        public void Add(T item)
        {
            this.AddLast(item);
        }

        public void Clear()
        {
            // Only the list's end references are dropped; the nodes keep their links to one
            // another.
            this.head = null;
            this.tail = null;
        }

        public bool Contains(T item)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IEnumerable<T>

        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator<T>(this);
        }

        #endregion

        #region Enumerator

        /// <summary>
        /// Value-type enumerator over the node links. Current holds default(TEnum) until the first
        /// successful MoveNext.
        /// </summary>
        public struct Enumerator<TEnum> : IEnumerator<TEnum>
        {
            private RadLinkedList<TEnum> list;
            private RadLinkedListNode<TEnum> node;
            private TEnum current;

            internal Enumerator(RadLinkedList<TEnum> list)
            {
                this.list = list;
                this.node = list.head;
                this.current = default(TEnum);
            }

            public TEnum Current
            {
                get
                {
                    return this.current;
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.current;
                }
            }

            public bool MoveNext()
            {
                if (this.node == null)
                {
                    return false;
                }

                this.current = this.node.Value;
                this.node = this.node.Next;

                // Stops when the walk comes back to the head, so a list whose tail links back to
                // its head is still read only once.
                if (this.node == this.list.head)
                {
                    this.node = null;
                }

                return true;
            }

            /// <summary>
            /// Restarts from the list's current head, so nodes added at the front since creation
            /// are seen.
            /// </summary>
            void IEnumerator.Reset()
            {
                this.current = default(TEnum);
                this.node = this.list.head;
            }

            public void Dispose()
            {
            }
        }

        #endregion

        #region Explicit ICollection

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        int ICollection.Count
        {
            get { throw new NotImplementedException(); }
        }

        bool ICollection.IsSynchronized
        {
            get { throw new NotImplementedException(); }
        }

        object ICollection.SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
