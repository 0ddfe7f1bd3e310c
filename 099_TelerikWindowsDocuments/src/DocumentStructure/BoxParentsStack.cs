using System.Collections;
using System.Collections.Generic;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.DocumentStructure
{
    /// <summary>
    /// The boxes whose children are being measured, innermost on top: each container pushes itself
    /// before measuring its children and pops itself after.
    /// </summary>
    public class BoxParentsStack : IEnumerable<LayoutBox>
    {
        private readonly Stack<LayoutBox> boxes = new Stack<LayoutBox>();

        public int Count
        {
            get
            {
                return this.boxes.Count;
            }
        }

        public void Push(LayoutBox box)
        {
            this.boxes.Push(box);
        }

        public LayoutBox Pop()
        {
            return this.boxes.Pop();
        }

        public LayoutBox Peek()
        {
            return this.boxes.Count > 0 ? this.boxes.Peek() : null;
        }

        /// <summary>
        /// Enumerates from the innermost box outwards.
        /// </summary>
        public IEnumerator<LayoutBox> GetEnumerator()
        {
            return this.boxes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
