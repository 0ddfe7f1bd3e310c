namespace Telerik.Windows.Documents.DocumentStructure
{
    /// <summary>
    /// A node of <see cref="RadLinkedList{T}"/>. The list splices nodes by their links alone, so
    /// a node knows no list; a removed node is invalidated, which cuts both its links.
    /// </summary>
    public class RadLinkedListNode<T>
    {
        public RadLinkedListNode(T value)
        {
            this.Value = value;
        }

        public RadLinkedListNode<T> Next { get; set; }

        public RadLinkedListNode<T> Previous { get; set; }

        public T Value { get; set; }

        internal void Invalidate()
        {
            this.Next = null;
            this.Previous = null;
        }
    }
}
