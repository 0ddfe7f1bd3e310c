/*
 * Identifies a document position as a path of child indexes from the document root down to an
 * element, plus an offset into that element's inline boxes. GetHierarchicalIndexByBox builds the
 * path from a layout box's document element and adds the position counts of the element's earlier
 * boxes to the offset. GetBoxByHierarchicalIndex reverses this: it walks the same path, then the
 * element's inline boxes, to recover a box and the offset within it. CompareTo orders indexes by
 * path first and then by offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class HierarchicalIndex : IComparable<HierarchicalIndex>
    {
        /// <summary>
        /// Child indexes ordered from the top level down; the root itself adds no entry.
        /// </summary>
        private int[] indexes;
        private int positionInInline;

        private HierarchicalIndex()
        {
        }

        public HierarchicalIndex(int[] indexArray, int positionInInline = 0)
        {
            // The input array is copied, so later changes to the caller's array do not affect this
            // index.
            this.indexes = new int[indexArray.Length];
            indexArray.CopyTo(this.indexes, 0);
            this.positionInInline = positionInInline;
        }

        /// <summary>
        /// Set by GetBoxByHierarchicalIndex to the offset inside the box it returned.
        /// </summary>
        internal int IndexInInlineAfterRestore { get; set; }

        private static int[] GetReversedArray(List<int> list)
        {
            int[] result = new int[list.Count];
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // Paths are collected from the leaf upward, so they are reversed here. Example:
                // [3, 1, 0] becomes [0, 1, 3].
                result[list.Count - (i + 1)] = list[i];
            }

            return result;
        }

        internal static HierarchicalIndex GetHierarhicalIndexInLayoutBoxTree(LayoutBox layoutBox)
        {
            HierarchicalIndex result = new HierarchicalIndex();
            List<int> indexList = new List<int>();
            // Follows layout-box parents rather than document elements and leaves positionInInline
            // at zero.
            for (; layoutBox != null && layoutBox.Parent != null; layoutBox = layoutBox.Parent)
            {
                indexList.Add(layoutBox.ChildIndex);
            }

            result.indexes = GetReversedArray(indexList);
            return result;
        }

        public static HierarchicalIndex GetHierarchicalIndexByBox(LayoutBox currentBox, int indexInInline = 0)
        {
            HierarchicalIndex result = new HierarchicalIndex();
            if (currentBox is InlineLayoutBox)
            {
                result.positionInInline = indexInInline;
                var boxes = currentBox.AssociatedDocumentElement.GetAssociatedLayoutBoxes();
                // Adds the position counts of the element's boxes that come before currentBox.
                // Example: boxes with 4 and 6 positions, with currentBox the second and
                // indexInInline 2, give 4 + 2 = 6.
                foreach (InlineLayoutBox layout in boxes)
                {
                    if (layout == currentBox)
                    {
                        break;
                    }

                    result.positionInInline += layout.PositionsCountInBox;
                }
            }

            List<int> indexList = new List<int>();

            DocumentElement currentElement;
            for (currentElement = currentBox.AssociatedDocumentElement; currentElement != null && currentElement.Parent != null; currentElement = currentElement.Parent)
            {
                indexList.Add(currentElement.ChildIndex);
            }

            result.indexes = GetReversedArray(indexList);
            return result;
        }

        public static LayoutBox GetBoxByHierarchicalIndex(DocumentLayoutBox documentBox, HierarchicalIndex hierarchicalIndex)
        {
            DocumentElement documentElement = documentBox.AssociatedDocument;
            foreach (int index in hierarchicalIndex.indexes)
            {
                int currentNumber = 0;
                IEnumerable<DocumentElement> children = documentElement.HierarchicalChildren;
                // Children are counted as they are enumerated, and an index past the last child
                // leaves documentElement unchanged for that level.
                foreach (DocumentElement element in children)
                {
                    if (currentNumber == index)
                    {
                        documentElement = element;
                        break;
                    }

                    currentNumber++;
                }
            }

            LayoutBox box = documentElement.FirstLayoutBox;

            if (box is InlineLayoutBox)
            {
                InlineLayoutBox inlineBox = (InlineLayoutBox)box;

                int currentNumber = 0;

                // Advances while the offset lies past the end of the current box; an offset equal
                // to that end stays in the earlier box. Example: boxes of 4 and 6 positions and
                // offset 6 give 0 + 4 < 6, so currentNumber becomes 4; then 4 + 6 < 6 fails,
                // leaving index 2 in the second box. Offset 4 stays in the first box at index 4.
                while (currentNumber + inlineBox.PositionsCountInBox < hierarchicalIndex.positionInInline)
                {
                    InlineLayoutBox nextBox = DocumentStructureCollection.GetNextSiblingForDocumentElement(inlineBox, box.AssociatedDocumentElement) as InlineLayoutBox;
                    if (nextBox == null)
                    {
                        break;
                    }

                    currentNumber += inlineBox.PositionsCountInBox;
                    inlineBox = nextBox;
                }

                box = inlineBox;
                // Writes into the index that was passed in, so callers read
                // IndexInInlineAfterRestore from that same instance after the call.
                hierarchicalIndex.IndexInInlineAfterRestore = hierarchicalIndex.positionInInline - currentNumber;
            }

            return box;
        }
        
        /// <summary>
        /// The document element at this index in the document (the element whose layout box the index
        /// leads to).
        /// </summary>
        public T GetElement<T>(RadDocument document) where T : DocumentElement
        {
            LayoutBox box = HierarchicalIndex.GetBoxByHierarchicalIndex(document.DocumentLayoutBox, this);
            return box != null ? (T)box.AssociatedDocumentElement : null;
        }

        public int[] GetIndexArray()
        {
            // Returns the internal array itself, not a copy.
            return this.indexes;
        }

        public override bool Equals(object obj)
        {
            HierarchicalIndex p = obj as HierarchicalIndex;

            if (p == null)
            {
                return false;
            }

            // Compares only the path; positionInInline takes no part in equality or the hash,
            // although CompareTo uses it.
            return this.indexes.SequenceEqual(p.indexes);
        }

        public override int GetHashCode()
        {
            int prime = 83;
            int hash = 1;
            foreach (int part in this.indexes)
            {
                // Example: [1, 2] gives 1 * 83 + 1 = 84, then 84 * 83 + 2 = 6974.
                hash = hash * prime + part.GetHashCode();
            }

            return hash;
        }

        public override string ToString()
        {
            var partArray = this.indexes;
            // Example: path [0, 2, 5] with offset 3 prints 0, 2, 5@3.
            return string.Join(", ", partArray) + "@" + this.positionInInline;
        }

        public int CompareTo(HierarchicalIndex other)
        {
            if (other == null)
            {
                return 1;
            }

            int[] thisParts = this.GetIndexArray();
            int[] otherParts = other.GetIndexArray();

            int maxPartsNumber = Math.Min(thisParts.Length, otherParts.Length);

            // Compares the shared prefix, and when it matches the offsets decide, even if the
            // paths differ in length. Example: [0, 2] against [0, 3] returns -1.
            for (int i = 0; i < maxPartsNumber; i++)
            {
                if (thisParts[i] != otherParts[i])
                {
                    return thisParts[i] - otherParts[i];
                }
            }

            return this.positionInInline - other.positionInInline;
        }
    }
}
