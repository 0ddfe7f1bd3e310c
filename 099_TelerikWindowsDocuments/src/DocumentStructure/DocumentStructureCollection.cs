/*
 * Keeps a layout box tree as one flat, doubly linked RadLinkedList. Each container box is
 * bracketed by a BoxStartNode and a paired BoxEndNode, with its descendants between them, and a
 * leaf box owns a single BoxNode. Parent, child and sibling queries come from walking these node
 * links, so every insertion, removal, merge and split has to keep start/end pairs matched and
 * properly nested. Mutators also keep each box's parent and its element's FirstLayoutBox in step
 * with the list. Merge passes join containers and table row slices that were split apart, and
 * SplitContainer cuts a container in two by inserting a new end/start pair. When a walk leaves a
 * container, flow-ordered boxes are followed through their NextBox/PreviousBox links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.DocumentStructure
{
    public class DocumentStructureCollection
    {
        /// <summary>
        /// Node sequence for the whole tree, in document order. For example, Start(document)
        /// Start(section) Start(paragraph) span span End(paragraph) End(section) End(document). A
        /// container's Node is always its start node, and its end is reached through Start.End; the
        /// (BoxStartNode) casts throughout rely on this.
        /// </summary>
        private RadLinkedList<LayoutBox> boxCollection;
        /// <summary>
        /// Created on first request by GetEmptyChildrenCollection and reused after that.
        /// </summary>
        private LeafLayoutBoxEmptyLayoutElementCollection leafLayoutBoxEmptyChildrenCollection;
        #region Constructors
        /// <summary>
        /// Set only by the constructor, to a new empty stack.
        /// </summary>
        public BoxParentsStack EnumerationStack { get; private set; }

        /// <summary>
        /// The element is cast to LayoutBox, so an element of any other kind throws
        /// InvalidCastException here.
        /// </summary>
        public DocumentStructureCollection(LayoutElement layoutElement)
            : this((LayoutBox)layoutElement)
        {
        }

        public DocumentStructureCollection(LayoutBox rootBox)
        {
            // Created before the list is built, so the stack exists as soon as the collection
            // does.
            this.EnumerationStack = new BoxParentsStack();

            this.InitializeCollection(rootBox);
        }

        /// <summary>
        /// While this is true, each Verify method returns before checking anything.
        /// </summary>
        static readonly bool stopVerification = true;

        #endregion
        #region Merge operations

        /// <summary>
        /// Links the pair in both directions and copies the start's box onto the end node, so the
        /// end reports the same box. Merges and splits use this to re-pair a start with an end that
        /// belonged to another box. In SplitContainer, for example, the old end node takes the new
        /// box as its Value.
        /// </summary>
        private static void PairStartEndNodes(BoxStartNode startNode, BoxEndNode endNode)
        {
            startNode.End = endNode;
            endNode.Start = startNode;
            // Without this copy, an end node re-paired from another box would still report the old
            // box, and the start/end value check in VerifyProperParent would fail.
            endNode.Value = startNode.Value;
        }

        #endregion
        #region Collection Initialization
        /// <summary>
        /// Builds the list for one of three cases: a container that already has nodes, a new
        /// container, or a leaf. The root's nodes always stay at the list's ends, which is what
        /// GetRootBox reads.
        /// </summary>
        private void InitializeCollection(LayoutBox rootBox)
        {
            if (rootBox.IsContainerBox)
            {
                // A container that already carries a start node keeps its existing start and end
                // nodes. The list is built from them instead of creating new ones, so a subtree
                // that was already laid out keeps its nodes.
                if (rootBox.Node != null)
                {
                    BoxStartNode existingStartNode = (BoxStartNode)rootBox.Node;
                    BoxEndNode existingEndNode = existingStartNode.End;
                    this.boxCollection = new RadLinkedList<LayoutBox>(existingStartNode, existingEndNode);
                    return;
                }

                // A new container gets a fresh pair, but only the start node is stored on the box.
                // An empty root therefore becomes the two-node list Start(root) End(root).
                BoxStartNode rootNode = new BoxStartNode(rootBox);
                BoxEndNode rootEndNode = new BoxEndNode(rootBox);
                rootBox.Node = rootNode;

                PairStartEndNodes(rootNode, rootEndNode);

                this.boxCollection = new RadLinkedList<LayoutBox>();

                this.boxCollection.AddLast(rootNode);
                this.boxCollection.AddLast(rootEndNode);
                return;
            }
            // A leaf root reuses its node if it has one, and the list then holds only that node.
            BoxNode node;
            if (rootBox.Node != null)
            {
                node = rootBox.Node;
            }
            else
            {
                node = new BoxNode(rootBox);
                rootBox.Node = node;
            }

            this.boxCollection = new RadLinkedList<LayoutBox>();
            this.boxCollection.AddLast(node);
        }

        #endregion
        #region Core Collection modifications

        /// <summary>
        /// Takes one node out of the list and keeps the owning element's bookkeeping current. End
        /// nodes are removed silently, because notifications and the FirstLayoutBox update belong
        /// to the start node or leaf node of the same box. For any other node, the order is: update
        /// FirstLayoutBox, raise Changing, unlink the flow chain, remove the node, then raise
        /// Changed.
        /// </summary>
        private void RemoveElementFromBoxCollection(RadLinkedListNode<LayoutBox> boxNode)
        {
            if (boxNode is BoxEndNode)
            {
                this.boxCollection.Remove(boxNode);
                return;
            }

            LayoutBox value = boxNode.Value;
            // The element's FirstLayoutBox moves to the next box of the same kind while this node
            // is still linked, because that lookup walks outward from this node's neighbours.
            if (value == value.AssociatedDocumentElement.FirstLayoutBox)
            {
                LayoutBox nextElement = GetNextSiblingForDocumentElement(value, value.AssociatedDocumentElement);

                value.AssociatedDocumentElement.FirstLayoutBox = nextElement;
            }

            // Raised before the flow chain or the list is touched, so handlers still see the old
            // structure.
            boxNode.Value.CallOnElementStructureChanging();

            // A flow-ordered box is unlinked from its NextBox/PreviousBox chain before its node
            // leaves the list.
            FlowOrderedLayoutBox flowOrderedBox = boxNode.Value as FlowOrderedLayoutBox;
            if (flowOrderedBox != null)
            {
                flowOrderedBox.Unlink();
            }

            this.boxCollection.Remove(boxNode);

            boxNode.Value.CallOnElementStructureChanged(true);
        }

        #endregion
        #region Collection Modification

        /// <summary>
        /// Reads the first node, which is the root's start node, so the result is null when the
        /// root is not a DocumentLayoutBox.
        /// </summary>
        public DocumentLayoutBox GetRootBox()
        {
            return this.boxCollection.First.Value as DocumentLayoutBox;
        }

        /// <summary>
        /// The dispatch follows the kind of the existing box, not the new one. The leaf path
        /// accepts only an InlineLayoutBox as newSibling.
        /// </summary>
        public void AddSiblingBefore(LayoutBox layoutBox, LayoutBox newSibling)
        {
            if (layoutBox.IsContainerBox)
            {
                this.AddContainerSiblingBefore(layoutBox, newSibling);
            }
            else
            {
                this.AddLeafSiblingBefore(layoutBox, newSibling);
            }
        }

        /// <summary>
        /// Same dispatch as AddSiblingBefore. For a container, the new sibling goes after its end
        /// node, so it follows the whole subtree.
        /// </summary>
        public void AddSiblingAfter(LayoutBox layoutBox, LayoutBox newSibling)
        {
            if (layoutBox.IsContainerBox)
            {
                this.AddContainerSiblingAfter(layoutBox, newSibling);
            }
            else
            {
                this.AddLeafSiblingAfter(layoutBox, newSibling);
            }
        }

        /// <summary>
        /// Appends child as parent's last child, choosing the path by the child's kind. A container
        /// that already has children is moved with its whole start..end range. An empty container
        /// or a leaf gets only its own nodes placed.
        /// </summary>
        public void AddChild(LayoutBox parent, LayoutBox child)
        {
            // Read before the insertion, because afterwards the parent always has a child.
            bool hasChildren = HasChildren(parent);

            if (child.IsContainerBox)
            {
                if (HasChildren(child))
                {
                    this.AddContainerChildBefore(parent, child);
                }
                else
                {
                    this.AddContainerChildBox(parent, child);
                }
            }
            else
            {
                this.AddLeafChildBox(parent, child);
            }

            // When the parent was empty and the child is not a clone, the child becomes its
            // element's FirstLayoutBox. For example, the first span box added to an empty
            // paragraph box becomes the first box of its span.
            if (!hasChildren && child.AssociatedDocumentElement.FirstLayoutBox != child && !child.IsClone)
            {
                child.AssociatedDocumentElement.FirstLayoutBox = child;
            }
        }

        /// <summary>
        /// Always creates a fresh BoxNode, replacing any node the child had. The node goes before
        /// the parent's end node, which makes it the last child. The parent must be a container,
        /// since its Node is cast to BoxStartNode.
        /// </summary>
        public void AddLeafChildBox(LayoutBox parent, LayoutBox child)
        {
            parent.ValidateChild(child);

            BoxNode childNode = new BoxNode(child);
            child.Node = childNode;

            BoxEndNode parentEndNode = ((BoxStartNode)parent.Node).End;

            this.boxCollection.AddBefore(parentEndNode, childNode);

            child.SetParent(parent);
        }

        /// <summary>
        /// Reuses the child's nodes when it has them, otherwise creates a fresh pair. Only the two
        /// bracket nodes are placed here. AddChild sends containers that already have children to
        /// AddContainerChildBefore, which moves the whole range.
        /// </summary>
        public void AddContainerChildBox(LayoutBox parent, LayoutBox child)
        {
            parent.ValidateChild(child);

            BoxStartNode childStartNode;
            BoxEndNode childEndNode;

            if (child.Node == null)
            {
                childStartNode = new BoxStartNode(child);
                childEndNode = new BoxEndNode(child);
                child.Node = childStartNode;

                PairStartEndNodes(childStartNode, childEndNode);
            }
            else
            {
                childStartNode = (BoxStartNode)child.Node;
                childEndNode = childStartNode.End;
            }

            BoxEndNode parentEndNode = ((BoxStartNode)parent.Node).End;

            // Both nodes go before the parent's end in turn, so they end up adjacent in the
            // last-child position: Start(P) a End(P) becomes Start(P) a Start(C) End(C) End(P).
            this.boxCollection.AddBefore(parentEndNode, childStartNode);
            this.boxCollection.AddBefore(parentEndNode, childEndNode);

            // Sets the parent and gives the child, and everything inside it, the parent's
            // DocumentCollection.
            SetChildrenProperties(parent, child);
        }

        /// <summary>
        /// Inserts newSibling's start..end range directly before layoutBox's start node. The new
        /// box becomes the sibling just before layoutBox under layoutBox's stored Parent, which
        /// must accept it through ValidateChild.
        /// </summary>
        public void AddContainerSiblingBefore(LayoutBox layoutBox, LayoutBox newSibling)
        {
            LayoutBox parent = layoutBox.Parent;
            parent.ValidateChild(newSibling);

            BoxStartNode siblingStartNode;
            BoxEndNode siblingEndNode;

            if (newSibling.Node == null)
            {
                siblingStartNode = new BoxStartNode(newSibling);
                siblingEndNode = new BoxEndNode(newSibling);

                // Links the new pair to each other first, so start..end forms a two-node chain
                // that AddRangeBefore can insert as one range.
                siblingStartNode.Next = siblingEndNode;
                siblingEndNode.Previous = siblingStartNode;

                newSibling.Node = siblingStartNode;

                PairStartEndNodes(siblingStartNode, siblingEndNode);
            }
            else
            {
                siblingStartNode = (BoxStartNode)newSibling.Node;
                siblingEndNode = siblingStartNode.End;
            }

            // The insertion point is the existing sibling's start node, so the new range cannot
            // land inside that container.
            BoxStartNode sibling = (BoxStartNode)layoutBox.Node;

            this.boxCollection.AddRangeBefore(sibling, siblingStartNode, siblingEndNode);

            SetChildrenProperties(parent, newSibling);
        }

        /// <summary>
        /// Mirror of AddContainerSiblingBefore. The range goes after layoutBox's end node, so it
        /// lands after layoutBox's entire subtree rather than inside it.
        /// </summary>
        public void AddContainerSiblingAfter(LayoutBox layoutBox, LayoutBox newSibling)
        {
            LayoutBox parent = layoutBox.Parent;
            parent.ValidateChild(newSibling);

            BoxStartNode siblingStartNode;
            BoxEndNode siblingEndNode;

            if (newSibling.Node == null)
            {
                siblingStartNode = new BoxStartNode(newSibling);
                siblingEndNode = new BoxEndNode(newSibling);

                siblingStartNode.Next = siblingEndNode;
                siblingEndNode.Previous = siblingStartNode;

                newSibling.Node = siblingStartNode;

                PairStartEndNodes(siblingStartNode, siblingEndNode);
            }
            else
            {
                siblingStartNode = (BoxStartNode)newSibling.Node;
                siblingEndNode = siblingStartNode.End;
            }

            BoxEndNode sibling = ((BoxStartNode)layoutBox.Node).End;

            this.boxCollection.AddRangeAfter(sibling, siblingStartNode, siblingEndNode);

            SetChildrenProperties(parent, newSibling);
        }

        /// <summary>
        /// Moves newBox's start..end range, including any descendants already between them, to just
        /// before the parent's end node. newBox becomes the parent's last child. Nodes are created
        /// only when newBox has none.
        /// </summary>
        public void AddContainerChildBefore(LayoutBox parent, LayoutBox newBox)
        {
            BoxStartNode newBoxStart;
            BoxEndNode newBoxEnd;

            if (newBox.Node == null)
            {
                newBoxStart = new BoxStartNode(newBox);
                newBoxEnd = new BoxEndNode(newBox);
                newBox.Node = newBoxStart;

                newBoxStart.Next = newBoxEnd;
                newBoxEnd.Previous = newBoxStart;

                PairStartEndNodes(newBoxStart, newBoxEnd);
            }

            // Read back from newBox.Node, which covers both the freshly created start node and one
            // that already existed.
            BoxStartNode nextChild = (BoxStartNode)newBox.Node;

            BoxStartNode parentStart = (BoxStartNode)parent.Node;

            // Placing the range before the parent's end node is what makes newBox the last child.
            // For example, Start(R) c1 End(R) becomes Start(R) c1 Start(N) ... End(N) End(R).
            this.boxCollection.AddRangeBefore(parentStart.End, nextChild, nextChild.End);

            SetChildrenProperties(parent, newBox);
        }

        /// <summary>
        /// Sets the parent on newBox only. It then walks from newBox's start node up to, but not
        /// including, its end node, and gives every box met there the parent's DocumentCollection.
        /// For Start(S) Start(P) a b End(P) End(S) that is five nodes. End(S) is skipped, but its
        /// box is S, which was already set through the start node.
        /// </summary>
        private static void SetChildrenProperties(LayoutBox parent, LayoutBox newBox)
        {
            BoxStartNode newStartNode = (BoxStartNode)newBox.Node;
            newBox.SetParent(parent);

            for (BoxNode iter = newStartNode; iter != newStartNode.End; iter = (BoxNode)iter.Next)
            {
                iter.Value.DocumentCollection = parent.DocumentCollection;
            }
        }

        /// <summary>
        /// Clears PendingRemove, then removes a container with its whole subtree or a single leaf.
        /// </summary>
        public void RemoveChild(LayoutBox child)
        {
            child.PendingRemove = false;
            BoxNode node = child.Node;

            if (node is BoxStartNode)
            {
                this.RemoveContainerChildBox(child);
            }
            else
            {
                this.RemoveLeafChildBox(child);
            }

            // Checked again after the removal, in case the element's FirstLayoutBox still names
            // this box.
            if (child == child.AssociatedDocumentElement.FirstLayoutBox)
            {
                LayoutBox nextElement = GetNextSiblingForDocumentElement(child, child.AssociatedDocumentElement);

                child.AssociatedDocumentElement.FirstLayoutBox = nextElement;
            }
        }

        /// <summary>
        /// Removes a leaf's node. A bracket node here throws, because removing only one half of a
        /// container would break the start/end pairing.
        /// </summary>
        private void RemoveLeafChildBox(LayoutBox child)
        {
            BoxNode node = child.Node;

            if (node is BoxStartNode || node is BoxEndNode)
            {
                throw new InvalidOperationException("Child to remove should be leaf");
            }

            this.RemoveElementFromBoxCollection(node);
        }

        /// <summary>
        /// Removes the children depth first through RemoveChild, which recurses into nested
        /// containers, and then removes the container's own pair. The end node goes first and
        /// silently. Removing the start node then raises the box's structure-change events once the
        /// container is already empty.
        /// </summary>
        private void RemoveContainerChildBox(LayoutBox container)
        {
            LayoutBox child = GetFirstChild(container);
            while (child != null)
            {
                LayoutBox sibling = child;
                // The next sibling is fetched before the current child is removed, because the
                // sibling walk starts from the child's own node links.
                child = GetNextSibling(child);

                this.RemoveChild(sibling);
            }

            BoxStartNode parentStart = (BoxStartNode)container.Node;

            this.RemoveElementFromBoxCollection(parentStart.End);
            this.RemoveElementFromBoxCollection(parentStart);
        }

        /// <summary>
        /// Puts a fresh node right after layoutBox's node and takes layoutBox's stored Parent.
        /// layoutBox is expected to be a leaf: for a container, the node after its start node would
        /// make the new box its first child. AddSiblingAfter only calls this for leaves.
        /// </summary>
        public void AddLeafSiblingAfter(LayoutBox layoutBox, LayoutBox newSibling)
        {
            if (!(newSibling is InlineLayoutBox))
            {
                throw new InvalidOperationException("Cannot add sibling from different type!");
            }

            BoxNode newNode = new BoxNode(newSibling);
            newSibling.Node = newNode;

            this.boxCollection.AddAfter(layoutBox.Node, newNode);

            newSibling.SetParent(layoutBox.Parent);
        }

        /// <summary>
        /// Same as AddLeafSiblingAfter, but inserts before the node. It also keeps FirstLayoutBox
        /// pointing at the earliest box.
        /// </summary>
        public void AddLeafSiblingBefore(LayoutBox layoutBox, LayoutBox newSibling)
        {
            if (!(newSibling is InlineLayoutBox))
            {
                throw new InvalidOperationException("Cannot add sibling from different type!");
            }

            BoxNode newNode = new BoxNode(newSibling);
            newSibling.Node = newNode;

            this.boxCollection.AddBefore(layoutBox.Node, newNode);

            // When both boxes belong to the same element and layoutBox was that element's first
            // box, the new box takes over. For example, a span laid out as "Hel","lo" that gets
            // "X" inserted before "Hel" now starts at "X".
            if (layoutBox.AssociatedDocumentElement == newSibling.AssociatedDocumentElement && layoutBox.AssociatedDocumentElement.FirstLayoutBox == layoutBox)
            {
                layoutBox.AssociatedDocumentElement.FirstLayoutBox = newSibling;
            }

            newSibling.SetParent(layoutBox.Parent);
        }

        /// <summary>
        /// Removes the single leaf right after layoutBox, if there is one.
        /// </summary>
        public void RemoveLeafSiblingAfter(LayoutBox layoutBox)
        {
            BoxNode node = (BoxNode)layoutBox.Node.Next;
            // An end node or no node here means layoutBox is the last child of its parent, so
            // nothing is removed.
            if (node != null && !(node is BoxEndNode))
            {
                this.RemoveElementFromBoxCollection(node);
            }
        }

        /// <summary>
        /// We use this method so that there won't be a paragraph containg a long word
        /// for example: "Long g", all we need is a paragraph containing just "Long" and "g".
        /// So we actually merge back all of our spans together.
        /// </summary>
        public void MergeLongWords(ParagraphLayoutBox paragraphLayoutBox)
        {
            // An empty paragraph box has nothing to merge.
            if (!HasChildren(paragraphLayoutBox))
            {
                return;
            }

            // Each child is cast to InlineLayoutBox, so a paragraph box is expected to hold only
            // inline boxes.
            InlineLayoutBox current = (InlineLayoutBox)GetFirstChild(paragraphLayoutBox);

            while (current != null)
            {
                // The outer loop alternates between skipping boxes that are not spans and handling
                // one run of adjacent span boxes.
                while (current != null && !(current is SpanLayoutBox))
                {
                    current = (InlineLayoutBox)GetNextSibling(current);
                }

                // A null element lets adjacent spans of any single element merge. The run is
                // joined in place, and current still points at its first box.
                this.MergeLongWordsFromBox(current, null);

                // Skips past what is left of the run, so the next pass starts after a box that is
                // not a span. For example, [Lo, ng, image, g] becomes [Long, image, g] when
                // ShouldMerge allows the join.
                while (current != null && current is SpanLayoutBox)
                {
                    current = (InlineLayoutBox)GetNextSibling(current);
                }
            }
        }

        /// <summary>
        /// Joins adjacent span boxes into the first one, moving forward from layoutBox. When
        /// associatedDocumentElement is given, only spans of that element are joined, and the walk
        /// stops at the first span that belongs to another element.
        /// </summary>
        public void MergeLongWordsFromBox(InlineLayoutBox layoutBox, DocumentElement associatedDocumentElement)
        {
            // Advances to the first span box. If no span box is found, runLayoutBox is null and
            // nothing changes.
            while (layoutBox != null && !(layoutBox is SpanLayoutBox))
            {
                layoutBox = (InlineLayoutBox)GetNextSibling(layoutBox);
            }

            bool modified = false;

            SpanLayoutBox runLayoutBox = layoutBox as SpanLayoutBox;

            // Merge inline boxes, but *only* the ones with same AssociatedDocElement
            while (runLayoutBox != null && (associatedDocumentElement == null || associatedDocumentElement == runLayoutBox.AssociatedDocumentElement))
            {
                // A sibling that is not a span gives null, which ends the loop after the current
                // box.
                SpanLayoutBox nextBox = GetNextSibling(runLayoutBox) as SpanLayoutBox;

                // Two boxes join only when: the next box is a span, the current box is not
                // read-only, the next box is not a formatting symbol, both share one element, and
                // ShouldMerge agrees.
                if (nextBox != null && !runLayoutBox.IsReadonly && !nextBox.IsFormattingSymbol &&
                    nextBox.AssociatedDocumentElement == runLayoutBox.AssociatedDocumentElement && runLayoutBox.ShouldMerge(nextBox))
                {
                    // runLayoutBox is not advanced after a join, so it can absorb the following
                    // box too. "Lo"+"n" gives "Lon", the "n" box is removed, and "Lon"+"g" then
                    // gives "Long".
                    runLayoutBox.Text += nextBox.Text;
                    runLayoutBox.InvalidateTextMeasure();
                    RemoveChild(nextBox);
                    modified = true;
                }
                else
                {
                    // When no join happens, the walk moves on, and nextBox becomes the box that
                    // may absorb its own followers.
                    runLayoutBox = nextBox;
                }
            }

            // Layout is invalidated only when an element was given and at least one join happened.
            if (associatedDocumentElement != null && modified)
            {
                associatedDocumentElement.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        ///     Merges the end node of the first box with the end node of the second box.
        /// </summary>
        /// <param name="firstBox"> The first layout box. </param>
        /// <param name="secondBox"> The second layout box </param>
        /// <param name="shouldFinalizeRemoval">
        ///     Should the finalizeRemoval of the second document element be executed (avoids duplications) in case a call
        ///     to finalizeRemoval has been already made.
        /// </param>
        public void MergeTwoLayoutBoxes(LayoutBox firstBox, LayoutBox secondBox, bool shouldFinalizeRemoval = true)
        {
            // These boxes are collected before the nodes are relinked, starting at secondBox's
            // first child and following same-level siblings owned by secondBox's element.
            // secondBox must have at least one child, because that first child is dereferenced.
            List<LayoutBox> nextSiblings =
                GetNextSiblingsForDocumentElementOnSameLevel(secondBox.ChildLayoutBoxes.First, secondBox.AssociatedDocumentElement).ToList();

            // The merge itself goes through MergeBoxNodesInternal. This bypasses MergeBoxNodes, so
            // ShouldMerge is not consulted for the two outer boxes.
            this.MergeBoxNodesInternal((BoxStartNode)firstBox.Node, (BoxStartNode)secondBox.Node);

            // Pass false when FinalizeRemoval has already run for the second element, so it does
            // not run twice.
            if (shouldFinalizeRemoval)
            {
                secondBox.AssociatedDocumentElement.FinalizeRemoval();
            }

            // The children gathered before the merge now sit under firstBox, so their stored
            // parent is updated to match.
            foreach (LayoutBox next in nextSiblings)
            {
                next.SetParent(firstBox);
            }

            firstBox.InvalidateLayoutAfterEdit();
        }

        /// <summary>
        /// Joins two sibling containers when ShouldMerge allows it. Table rows are merged cell by
        /// cell through MergeTableRowBoxes. Anything else has its bracket nodes relinked.
        /// </summary>
        private void MergeBoxNodes(BoxStartNode boxNodeFirstStart, BoxStartNode boxNodeSecondStart)
        {
            if (!boxNodeFirstStart.Value.ShouldMerge(boxNodeSecondStart.Value))
            {
                return;
            }

            if (boxNodeFirstStart.Value is TableRowLayoutBox)
            {
                this.MergeTableRowBoxes((TableRowLayoutBox)boxNodeFirstStart.Value, (TableRowLayoutBox)boxNodeSecondStart.Value);
                return;
            }

            if (boxNodeSecondStart.Value is ParagraphLayoutBox)
            {
                // A paragraph's children are renumbered to continue after the first box's last
                // child. If that child's ChildIndex is 4, the second box's children become 5, 6, 7
                // and so on. The first box must have a last child.
                int runningIndex = boxNodeFirstStart.Value.ChildLayoutBoxes.Last.ChildIndex + 1;
                foreach (LayoutBox layoutBox in boxNodeSecondStart.Value.ChildLayoutBoxes)
                {
                    layoutBox.ChildIndex = runningIndex++;
                }
            }

            // Relinks the two boxes' bracket nodes and, through the recursion in
            // MergeBoxNodesInternal, joins their boundary children.
            this.MergeBoxNodesInternal(boxNodeFirstStart, boxNodeSecondStart);
        }

        /// <summary>
        ///     Links the start node of the first box with the end node of the second box
        ///     so that they are to be iterated as one element.
        /// </summary>
        /// <param name="boxNodeFirstStart"> The first box node start. </param>
        /// <param name="boxNodeSecondStart"> The second box node start. </param>
        private void MergeBoxNodesInternal(BoxStartNode boxNodeFirstStart, BoxStartNode boxNodeSecondStart)
        {
            // Both ends and both boundary children are read before any link changes, because the
            // pairing below alters what these lookups would return.
            BoxEndNode boxNodeFirstEnd = boxNodeFirstStart.End;
            BoxEndNode boxNodeSecondEnd = boxNodeSecondStart.End;

            // A boundary child is kept only when it is a container start node, since only
            // containers can be merged further down.
            BoxStartNode lastStart = GetLastChild(boxNodeFirstStart) as BoxStartNode;
            BoxStartNode firstStart = GetFirstChild(boxNodeSecondStart) as BoxStartNode;

            // The first start is paired with the second end: Start(A) a1 End(A) Start(B) b1 End(B)
            // becomes Start(A) a1 b1 End(B), and that end now reports A.
            PairStartEndNodes(boxNodeFirstStart, boxNodeSecondEnd);

            // The first end goes silently. The second start then raises B's structure-change
            // events and moves the FirstLayoutBox of B's element off B.
            RemoveElementFromBoxCollection(boxNodeFirstEnd);
            RemoveElementFromBoxCollection(boxNodeSecondStart);

            boxNodeFirstStart.Value.InvalidateMeasure();
            boxNodeFirstStart.Value.InvalidateArrange();

            // Records which box absorbed B.
            boxNodeSecondStart.Value.MergedWithBox = boxNodeFirstStart.Value;

            // When A's last child and B's first child are both containers, for example two halves
            // of one split paragraph, they are merged the same way. The recursion goes down one
            // level each time, for as long as ShouldMerge agrees.
            if (lastStart != null && firstStart != null)
            {
                this.MergeBoxNodes(lastStart, firstStart);
            }
        }

        /// <summary>
        /// Merges all of the root's children, starting at the first one, and marks the root as
        /// merged. A root with no children is left unchanged and stays unmarked.
        /// </summary>
        public void MergeContainers()
        {
            DocumentLayoutBox rootLayoutBox = this.GetRootBox();

            if (rootLayoutBox.ChildLayoutBoxes.First != null)
            {
                rootLayoutBox.ContainersMerged = true;
                this.MergeContainers(rootLayoutBox.ChildLayoutBoxes.First);
                rootLayoutBox.InvalidateMeasure();
                rootLayoutBox.InvalidateArrange();
            }
        }

        /// <summary>
        /// Only containers take part; a leaf is ignored.
        /// </summary>
        public void MergeContainers(LayoutBox fromBox)
        {
            if (fromBox.Node is BoxStartNode fromBoxNode)
            {
                this.MergeContainers(fromBoxNode);
            }
        }

        /// <summary>
        /// Walks fromBoxNode and its following siblings, joining each sibling into the current box
        /// whenever ShouldMerge allows. Sections first have their own children merged.
        /// </summary>
        private void MergeContainers(BoxStartNode fromBoxNode)
        {
            LayoutBox rootBox = this.GetRootBox();

            // When the walk starts at the root's first child, table row slices across the document
            // are rejoined before anything else.
            if (rootBox != null && fromBoxNode.Value == rootBox.ChildLayoutBoxes.First)
            {
                this.MergeTableRowSlices();
            }

            BoxStartNode next = GetNextSibling(fromBoxNode) as BoxStartNode;
            this.MergeBoxesBetweenSectionColumns(fromBoxNode);

            while (next != null)
            {
                this.MergeBoxesBetweenSectionColumns(next);

                // After a merge, fromBoxNode stays in place and now ends at the absorbed box's end
                // node, so the next lookup finds the sibling after it. For sections S1 S2 S3,
                // where only S1 and S2 merge, S2 is absorbed and the walk then moves from S1 to
                // S3.
                if (fromBoxNode.Value.ShouldMerge(next.Value))
                {
                    this.MergeBoxNodes(fromBoxNode, next);
                }
                else
                {
                    fromBoxNode = next;
                }

                next = GetNextSibling(fromBoxNode) as BoxStartNode;
            }
        }

        /// <summary>
        /// For a section box, merges among its children, starting from its first child, and
        /// invalidates the section's measure and arrange. Other boxes and empty sections are
        /// skipped.
        /// </summary>
        private void MergeBoxesBetweenSectionColumns(BoxStartNode fromBoxNode)
        {
            SectionLayoutBox lookLikeSectionBox = fromBoxNode.Value as SectionLayoutBox;

            if (lookLikeSectionBox != null)
            {
                LayoutBox firstChild = GetFirstChild(lookLikeSectionBox);

                if (firstChild != null)
                {
                    MergeContainers(firstChild);

                    lookLikeSectionBox.InvalidateMeasure();
                    lookLikeSectionBox.InvalidateArrange();
                }
            }
        }

        /// <summary>
        /// Rejoins table row slices in the top-level tables of each section. It runs only when the
        /// document is in Paged mode or PrevoiusLayoutMode holds Paged.
        /// </summary>
        private void MergeTableRowSlices()
        {
            DocumentLayoutBox rootBox = this.GetRootBox();

            if (rootBox == null)
            {
                return;
            }

            if (rootBox.AssociatedDocument.LayoutMode != DocumentLayoutMode.Paged &&
                !(rootBox.PrevoiusLayoutMode.HasValue && rootBox.PrevoiusLayoutMode == DocumentLayoutMode.Paged))
            {
                return;
            }

            // Every child of the root is cast to SectionLayoutBox by the foreach, so any other
            // kind of child throws here.
            foreach (SectionLayoutBox section in rootBox.ChildLayoutBoxes)
            {
                foreach (LayoutBox child in section.ChildLayoutBoxes)
                {
                    TableLayoutBox table = child as TableLayoutBox;

                    if (table != null)
                    {
                        this.MergeTableRowSlices(table);
                    }
                }
            }
        }

        /// <summary>
        /// Merges each slice row back into the row it was sliced from, then repeats this for tables
        /// nested in the cells of the remaining rows.
        /// </summary>
        private void MergeTableRowSlices(TableLayoutBox tableBox)
        {
            // Rows are copied to a list first, so that removing merged slices does not change the
            // sequence being walked.
            List<LayoutBox> sectionRows = new List<LayoutBox>();
            foreach (TableRowLayoutBox child in tableBox.ChildLayoutBoxes)
            {
                sectionRows.Add(child);
            }

            foreach (TableRowLayoutBox child in sectionRows)
            {
                if (child.IsSlice)
                {
                    // SliceFromRow absorbs the slice's cell content. MergeTableRowBoxes then
                    // removes the slice row.
                    this.MergeTableRowBoxes(child.SliceFromRow, child);
                }
            }

            foreach (TableRowLayoutBox rowLayoutBox in tableBox.ChildLayoutBoxes)
            {
                foreach (TableCellLayoutBox rowCell in rowLayoutBox.ChildLayoutBoxes)
                {
                    foreach (LayoutBox child in rowCell.ChildLayoutBoxes)
                    {
                        TableLayoutBox table = child as TableLayoutBox;

                        if (table != null)
                        {
                            this.MergeTableRowSlices(table);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a container box in two, moving the given box and its further siblings into a new box inserted after it.
        /// </summary>
        /// <param name="boxToSplit">A container that will be split.</param>
        /// <param name="fromLayoutBox"> An element which and its further siblings, if any, will be part of the second part of the split.</param>
        /// <param name="newLayoutBox">The box that receives the second part of the split.</param>
        public void SplitContainer(LayoutBox boxToSplit, LayoutBox fromLayoutBox, LayoutBox newLayoutBox)
        {
            // Only a container is split. The new box takes boxToSplit's stored Parent in either
            // case.
            if (boxToSplit.Node is BoxStartNode boxToSplitStart)
            {
                this.SplitContainer(boxToSplitStart, fromLayoutBox, newLayoutBox);
            }

            newLayoutBox.SetParent(boxToSplit.Parent);
        }

        /// <summary>
        /// Collects initialBox and each following box found by
        /// GetNextSiblingForDocumentElementOnSameLevel for owner. The walk can cross into later
        /// flow-ordered containers. The list is empty when initialBox has no associated element.
        /// </summary>
        internal static List<LayoutBox> GetNextSiblingsForDocumentElementOnSameLevel(LayoutBox initialBox, DocumentElement owner)
        {
            List<LayoutBox> result = new List<LayoutBox>();

            if (initialBox.AssociatedDocumentElement != null)
            {
                for (LayoutBox next = initialBox; next != null; next = GetNextSiblingForDocumentElementOnSameLevel(next, owner))
                {
                    result.Add(next);
                }
            }

            return result;
        }

        /// <summary>
        /// Cuts the container at fromLayoutBox's node. Without fromLayoutBox, the cut is at the end
        /// node, which leaves the new box empty. For example, Start(P) a b c End(P) split at b
        /// becomes Start(P) a End(P) Start(Q) b c End(Q).
        /// </summary>
        private void SplitContainer(BoxStartNode boxToSplitStart, LayoutBox fromLayoutBox, LayoutBox newLayoutBox)
        {
            List<LayoutBox> siblings = null;
            BoxNode fromNode = boxToSplitStart.End;

            if (fromLayoutBox != null)
            {
                fromNode = fromLayoutBox.Node;
                // The boxes that will move are collected before the nodes are relinked.
                siblings = GetNextSiblingsForDocumentElementOnSameLevel(fromLayoutBox, fromLayoutBox.AssociatedDocumentElement);
            }

            BoxEndNode oldEndNode = boxToSplitStart.End;

            BoxStartNode newBoxStart = new BoxStartNode(newLayoutBox);
            newLayoutBox.Node = newBoxStart;

            // This new end node closes the original box, which is why it is built with the
            // original box's Value.
            BoxEndNode newEndNode = new BoxEndNode(boxToSplitStart.Value);

            // Both nodes go before fromNode in turn, so the order is ... newEnd newStart fromNode
            // ..., which closes the old box and opens the new one.
            this.boxCollection.AddBefore(fromNode, newEndNode);
            this.boxCollection.AddBefore(fromNode, newBoxStart);

            PairStartEndNodes(boxToSplitStart, newEndNode);
            // The old end node now closes the new box, and its Value becomes newLayoutBox.
            PairStartEndNodes(newBoxStart, oldEndNode);

            if (siblings != null)
            {
                // The moved boxes take the new box as their stored parent.
                foreach (LayoutBox sibling in siblings)
                {
                    sibling.SetParent(newLayoutBox);
                }
            }
        }

        #endregion
        #region Collection Querying
        /// <summary>
        /// Returns null when box is the last child of its parent or is itself an end-bracketed
        /// container with nothing after it.
        /// </summary>
        public static LayoutBox GetNextSibling(LayoutBox box)
        {
            BoxNode nextNode = GetNextSibling(box.Node);

            if (nextNode == null)
            {
                return null;
            }

            return nextNode.Value;
        }

        /// <summary>
        /// When box has no previous sibling inside its container, the walk climbs out through the
        /// start nodes and counts the levels. At a flow-ordered container, it jumps to the end of
        /// that container's PreviousBox and then steps back to the same depth. The candidate is
        /// accepted only when owner is null or the box right after it belongs to owner.
        /// </summary>
        public static LayoutBox GetPreviousSiblingForDocumentElementOnSamelevel(LayoutBox box, DocumentElement owner)
        {
            LayoutBox previousSibling = GetPreviousSibling(box);

            if (previousSibling == null)
            {
                int parentRightPosition = 0;
                BoxNode prevNode = box.Node;

                // A leaf counts one level for its parent's start node. A container starts on its
                // own start node, which the loop then counts.
                if (!(prevNode is BoxStartNode))
                {
                    parentRightPosition++;
                    prevNode = (BoxNode)prevNode.Previous;
                }

                while (prevNode is BoxStartNode)
                {
                    parentRightPosition++;

                    // For example, a leaf that is first in flow-ordered container B2, whose
                    // PreviousBox is B1, gives a count of 2. The walk jumps to End(B1) and steps
                    // back once, landing on B1's last child.
                    if (prevNode.Value is FlowOrderedLayoutBox)
                    {
                        FlowOrderedLayoutBox nextAssociatedBox = ((FlowOrderedLayoutBox)prevNode.Value).PreviousBox;

                        if (nextAssociatedBox == null)
                        {
                            // If the flow-ordered container has no PreviousBox, nothing precedes
                            // box, so the result is null.
                            return null;
                        }

                        prevNode = ((BoxStartNode)nextAssociatedBox.Node).End;
                        break;
                    }
                    else
                    {
                        prevNode = (BoxNode)prevNode.Previous;
                    }
                }

                // Stepping back parentRightPosition-1 nodes from the previous box's end lands on
                // the node at the same depth as the original box. For example, climbing two levels
                // means one step back.
                while (prevNode != null && parentRightPosition > 1)
                {
                    parentRightPosition--;
                    prevNode = (BoxNode)prevNode.Previous;
                }

                if (prevNode != null)
                {
                    if (owner == null || prevNode.Next.Value.AssociatedDocumentElement == owner)
                    {
                        previousSibling = prevNode.Value;
                    }
                }
            }

            return previousSibling;
        }

        /// <summary>
        /// Mirror of the previous-sibling lookup. At the end of a container, the walk climbs
        /// through end nodes and counts the levels. At a flow-ordered container, it jumps to the
        /// start of the next box and steps forward to the same depth. The candidate is accepted
        /// only when owner is null or its parent belongs to owner.
        /// </summary>
        public static LayoutBox GetNextSiblingForDocumentElementOnSameLevel(LayoutBox box, DocumentElement owner)
        {
            LayoutBox nextSibling = GetNextSibling(box);

            if (nextSibling == null)
            {
                int parentRightPosition = 0;
                BoxNode nextNode = box.Node;

                // A container skips straight to its own end node, which the loop counts. A leaf
                // steps to the next node and counts one level.
                if (nextNode is BoxStartNode)
                {
                    nextNode = ((BoxStartNode)nextNode).End;
                }
                else
                {
                    nextNode = (BoxNode)nextNode.Next;
                    parentRightPosition++;
                }

                while (nextNode is BoxEndNode)
                {
                    parentRightPosition++;

                    if (nextNode.Value is FlowOrderedLayoutBox)
                    {
                        // Table cells continue through NextAssociatedBox, other flow-ordered boxes
                        // through NextBox. For a leaf last in B1, where NextBox is B2, the count
                        // is 2. The walk jumps to Start(B2), steps forward once, and lands on B2's
                        // first child.
                        FlowOrderedLayoutBox nextAssociatedBox = nextNode.Value is TableCellLayoutBox ? ((FlowOrderedLayoutBox)nextNode.Value).NextAssociatedBox : ((FlowOrderedLayoutBox)nextNode.Value).NextBox;

                        // A missing or empty continuation box has no first child to land on, so
                        // the result is null.
                        if (nextAssociatedBox == null || !HasChildren(nextAssociatedBox))
                        {
                            return null;
                        }

                        nextNode = nextAssociatedBox.Node;
                        break;
                    }
                    else
                    {
                        nextNode = (BoxNode)nextNode.Next;
                    }
                }

                while (nextNode != null && parentRightPosition > 1)
                {
                    parentRightPosition--;
                    nextNode = (BoxNode)nextNode.Next;
                }

                if (nextNode != null)
                {
                    // A document box has no parent to test, so it is accepted only when owner is
                    // null.
                    if (owner == null || (!(nextNode.Value is DocumentLayoutBox) && GetParent(nextNode.Value).AssociatedDocumentElement == owner))
                    {
                        nextSibling = nextNode.Value;
                    }
                }
            }

            return nextSibling;
        }

        /// <summary>
        /// Previous box of box's kind in document order, following flow chains. It is kept for
        /// owner as GetSiblingForDocumentElement decides.
        /// </summary>
        public static LayoutBox GetPreviousSiblingForDocumentElement(LayoutBox box, DocumentElement owner)
        {
            return GetSiblingForDocumentElement(owner, box, GetPreviousElementOfType);
        }

        public static LayoutBox GetNextSiblingForDocumentElement(LayoutBox box, DocumentElement owner)
        {
            return GetSiblingForDocumentElement(owner, box, GetNextElementOfType);
        }

        private static LayoutBox GetSiblingForDocumentElement(DocumentElement owner, LayoutBox box, Func<LayoutBox, Type, LayoutBox> getElementOfTypeFunc)
        {
            // Every inline box is widened to InlineLayoutBox, so a span can be followed by an
            // inline box of any other kind. Other boxes match only their exact runtime type and
            // its subtypes.
            Type type = box.GetType();

            if (box is InlineLayoutBox)
            {
                type = typeof(InlineLayoutBox);
            }

            LayoutBox result = getElementOfTypeFunc.Invoke(box, type);

            if (result != null)
            {
                LayoutBox parent = GetParent(result);
                // The result is dropped only when owner is given and neither the result nor its
                // parent belongs to owner.
                if (owner != null && result.AssociatedDocumentElement != owner && parent.AssociatedDocumentElement != owner)
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// A flow-ordered box continues through its NextBox chain, which may be in another
        /// container. Any other box uses its structural next sibling.
        /// </summary>
        internal static LayoutBox GetNextLogicalSibling(LayoutBox currentBox)
        {
            FlowOrderedLayoutBox flowOrderedLayoutBox = currentBox as FlowOrderedLayoutBox;

            if (flowOrderedLayoutBox != null)
            {
                return flowOrderedLayoutBox.NextBox;
            }

            return GetNextSibling(currentBox);
        }

        internal static LayoutBox GetPreviousLogicalSibling(LayoutBox currentBox)
        {
            FlowOrderedLayoutBox flowOrderedLayoutBox = currentBox as FlowOrderedLayoutBox;

            if (flowOrderedLayoutBox != null)
            {
                return flowOrderedLayoutBox.PreviousBox;
            }

            return GetPreviousSibling(currentBox);
        }

        public static LayoutBox GetNextElementOfSameType(LayoutBox box)
        {
            Type type = box.GetType();

            return GetNextElementOfType(box, type);
        }

        /// <summary>
        /// Finds the first box after box, in document order, that is an instance of type. It starts
        /// at box's logical next sibling if there is one, and otherwise at the node right after
        /// box. For a container with no logical sibling, that is its first child, so its
        /// descendants are searched. At each end node, the box being closed may itself match,
        /// unless it is box. The walk then continues at that box's logical next sibling, or steps
        /// past the end node to climb a level.
        /// </summary>
        public static LayoutBox GetNextElementOfType(LayoutBox box, Type type)
        {
            LayoutBox nextBox = GetNextLogicalSibling(box);
            BoxNode next = (BoxNode)box.Node.Next;

            if (nextBox != null)
            {
                next = nextBox.Node;
            }

            LayoutBox result = null;

            // The walk ends with null when it runs off the end of the list.
            while (next != null)
            {
                if (!(next is BoxEndNode))
                {
                    if (type.IsInstanceOfType(next.Value))
                    {
                        result = next.Value;
                        break;
                    }

                    next = (BoxNode)next.Next;
                }
                else
                {
                    //traversing upwards
                    if (type.IsInstanceOfType(next.Value) && next.Value != box)
                    {
                        return next.Value;
                    }
                    LayoutBox nextLogicalSibling = GetNextLogicalSibling(next.Value);

                    if (nextLogicalSibling != null)
                    {
                        next = nextLogicalSibling.Node;
                    }
                    else
                    {
                        // we are going one up
                        next = (BoxNode)next.Next;
                    }
                }
            }

            return result;
        }

        public static LayoutBox GetPreviousElementOfSameType(LayoutBox box)
        {
            Type type = box.GetType();
            return GetPreviousElementOfType(box, type);
        }

        /// <summary>
        /// Mirror of GetNextElementOfType. A previous container is entered at its end node and
        /// searched backwards. Meeting a start node means leaving that container upwards, and the
        /// container being left may match unless it is box.
        /// </summary>
        public static LayoutBox GetPreviousElementOfType(LayoutBox box, Type type)
        {
            LayoutBox previousLogicalSibling = GetPreviousLogicalSibling(box);
            BoxNode previous = (BoxNode)box.Node.Previous;

            if (previousLogicalSibling != null)
            {
                previous = previousLogicalSibling.Node;

                // Moving to the end node makes the backward walk search the previous container's
                // contents, last child first.
                if (previous is BoxStartNode)
                {
                    previous = ((BoxStartNode)previous).End;
                }
            }

            LayoutBox result = null;

            while (previous != null)
            {
                if (!(previous is BoxStartNode))
                {
                    if (type.IsInstanceOfType(previous.Value))
                    {
                        result = previous.Value;
                        break;
                    }

                    previous = (BoxNode)previous.Previous;
                }
                else
                {
                    // traversing upwards
                    if (type.IsInstanceOfType(previous.Value) && previous.Value != box)
                    {
                        return previous.Value;
                    }

                    LayoutBox previousLogicalSibling2 = GetPreviousLogicalSibling(previous.Value);

                    if (previousLogicalSibling2 != null)
                    {
                        previous = previousLogicalSibling2.Node;

                        if (previous is BoxStartNode)
                        {
                            previous = ((BoxStartNode)previous).End;
                        }
                    }
                    else
                    {
                        // we are going one up
                        previous = (BoxNode)previous.Previous;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A flow-ordered box answers with its NextAssociatedBox. Any other box takes the next box
        /// at the same level, but only if it belongs to associatedDocumentElement.
        /// </summary>
        public static LayoutBox GetNextAssociatedLayoutBox(LayoutBox box, DocumentElement associatedDocumentElement)
        {
            FlowOrderedLayoutBox flowOrderedBox = box as FlowOrderedLayoutBox;

            if (flowOrderedBox != null)
            {
                return flowOrderedBox.NextAssociatedBox;
            }

            LayoutBox result = GetNextSiblingForDocumentElementOnSameLevel(box, null);

            if (result == null || result.AssociatedDocumentElement != associatedDocumentElement)
            {
                return null;
            }

            return result;
        }

        public static LayoutBox GetPreviousSibling(LayoutBox box)
        {
            BoxNode previousNode = GetPreviousSibling(box.Node);

            if (previousNode == null)
            {
                return null;
            }

            return previousNode.Value;
        }

        /// <summary>
        /// Leaves always have no children. A container has children when anything lies between its
        /// start and end nodes.
        /// </summary>
        public static bool HasChildren(LayoutBox box)
        {
            BoxStartNode rootNode = box.Node as BoxStartNode;

            if (rootNode == null)
            {
                return false;
            }

            return HasChildren(rootNode);
        }

        /// <summary>
        /// Counts direct children only: a nested container counts once, however much it contains. A
        /// leaf gives 0.
        /// </summary>
        public static int GetChildrenCount(LayoutBox box)
        {
            BoxStartNode rootNode = box.Node as BoxStartNode;

            if (rootNode == null)
            {
                return 0;
            }

            return GetChildrenCount(rootNode);
        }

        /// <summary>
        /// Null for a leaf or an empty container.
        /// </summary>
        public static LayoutBox GetFirstChild(LayoutBox box)
        {
            BoxStartNode rootNode = box.Node as BoxStartNode;

            if (rootNode == null)
            {
                return null;
            }

            BoxNode firstNode = GetFirstChild(rootNode);

            if (firstNode == null)
            {
                return null;
            }

            return firstNode.Value;
        }

        /// <summary>
        /// Null for a leaf or an empty container. A container child is returned through its start
        /// node's box.
        /// </summary>
        public static LayoutBox GetLastChild(LayoutBox box)
        {
            BoxStartNode rootNode = box.Node as BoxStartNode;

            if (rootNode == null)
            {
                return null;
            }

            BoxNode lastNode = GetLastChild(rootNode);

            if (lastNode == null)
            {
                return null;
            }

            return lastNode.Value;
        }

        /// <summary>
        /// Puts newNodeValue into the existing node, so the list position and neighbours stay
        /// unchanged. The old box's element passes its FirstLayoutBox on, and the new box takes the
        /// old box's stored Parent. Changing and Changed are raised on the old box around the swap.
        /// </summary>
        public static void ReplaceLayoutBox(LayoutBox boxWithNodeToUpdate, SpanLayoutBox newNodeValue)
        {
            boxWithNodeToUpdate.CallOnElementStructureChanging();
            BoxNode oldNode = boxWithNodeToUpdate.Node;

            if (oldNode.Value.AssociatedDocumentElement.FirstLayoutBox == oldNode.Value)
            {
                oldNode.Value.AssociatedDocumentElement.FirstLayoutBox = newNodeValue;
            }

            oldNode.Value = newNodeValue;
            newNodeValue.Node = oldNode;

            newNodeValue.SetParent(boxWithNodeToUpdate.Parent);
            boxWithNodeToUpdate.CallOnElementStructureChanged(true);
        }

        /// <summary>
        /// Walks back over previous siblings to the leftmost child. The node before that child is
        /// the parent's start node. For Start(P) a b c, starting from c, the walk goes b, then a,
        /// and a.Previous gives P. It costs one step per preceding sibling, and returns null for
        /// the root, which has nothing before it.
        /// </summary>
        public static LayoutBox GetParent(LayoutBox child)
        {
            BoxNode left = null;
            BoxNode prev = child.Node;

            while (prev != null)
            {
                left = prev;
                prev = GetPreviousSibling(prev);
            }

            if (left == null || left.Previous == null)
            {
                return null;
            }

            return left.Previous.Value;
        }

        /// <summary>
        /// A leaf or an empty container is left unchanged.
        /// </summary>
        public void RemoveLastChild(LayoutBox parent)
        {
            BoxStartNode containerNode = parent.Node as BoxStartNode;

            if (containerNode == null)
            {
                return;
            }

            BoxNode lastChild = GetLastChild(containerNode);

            if (lastChild == null)
            {
                return;
            }

            if (lastChild is BoxStartNode)
            {
                // if this is a container start node we need to remove both nodes
                this.RemoveElementFromBoxCollection(((BoxStartNode)lastChild).End);
                // Both bracket nodes of the last child are taken out of the list.
                this.RemoveElementFromBoxCollection(lastChild);
            }
            else
            {
                this.RemoveElementFromBoxCollection(lastChild);
            }
        }

        /// <summary>
        /// Removes every child and its subtree through RemoveChild, fetching each next sibling
        /// before the current one is removed. The parent's measure is then invalidated up to the
        /// root.
        /// </summary>
        public void ClearChildren(LayoutBox layoutBoxParent)
        {
            LayoutBox child = GetFirstChild(layoutBoxParent);

            while (child != null)
            {
                LayoutBox sibling = child;
                child = GetNextSibling(child);

                this.RemoveChild(sibling);
            }

            layoutBoxParent.InvalidateMeasureUpToTheRoot();
        }

        #endregion
        #region verification

        internal void VerifyCollectionStructure()
        {
            if (stopVerification)
            {
                return;
            }

            this.VerifyCollectionStructure(false);
        }

        /// <summary>
        /// Throws only when the condition fails and throwException is set.
        /// </summary>
        private void Assert(bool condition, string message, bool throwException)
        {
            if (!condition)
            {
                if (throwException)
                {
                    throw new InvalidOperationException("VerifyCollectionStructure error: " + message);
                }

            }
        }

        /// <summary>
        /// Checks, in order: every box's Node points back to it and its DocumentCollection is this
        /// instance; the span rules; every Previous link mirrors the Next link before it; and
        /// start/end nesting and stored parents.
        /// </summary>
        internal void VerifyCollectionStructure(bool throwException)
        {
            if (stopVerification)
            {
                return;
            }

            foreach (LayoutBox box in this.boxCollection)
            {
                this.Assert(box == box.Node.Value, "Invalid Box/Node relation", throwException);
                this.Assert(box.DocumentCollection == this, "Invalid DocumentCollection Property", throwException);
            }

            this.VerifySpanCorrectness(throwException);

            // previous trails tempNode by one step, so the first node must have a null Previous.
            for (RadLinkedListNode<LayoutBox> tempNode = this.boxCollection.First, previous = null;
                 tempNode != null;
                 tempNode = tempNode.Next)
            {
                this.Assert(
                    tempNode.Previous == previous,
                    "Invalid Previous node reference",
                    throwException);

                if (previous != null)
                {
                    this.Assert(previous.Next == tempNode, "Found improper previous/next relation", throwException);
                }

                previous = tempNode;
            }

            this.VerifyProperParent(throwException);
        }

        internal void VerifySpanCorrectness()
        {
            if (stopVerification)
            {
                return;
            }

            this.VerifySpanCorrectness(false);
        }

        /// <summary>
        /// Checks each span box: its text is not empty, and its paragraph has a first box. When the
        /// boxes come from content, a span must be a single character or contain no space, so "ab
        /// c" fails while "a" or " " passes. All boxes of one Span must also sit under the same
        /// Paragraph.
        /// </summary>
        internal void VerifySpanCorrectness(bool throwException)
        {
            if (stopVerification)
            {
                return;
            }

            Dictionary<Span, Paragraph> parentDictionary = new Dictionary<Span, Paragraph>();

            foreach (LayoutBox box in this.boxCollection)
            {
                if (box is SpanLayoutBox)
                {
                    string boxText = ((SpanLayoutBox)box).Text;
                    Paragraph boxParent = (Paragraph)(GetParent(box).AssociatedDocumentElement);
                    this.Assert(!string.IsNullOrEmpty(boxText), "Cannot have SpanLayoutBox with empty text", throwException);
                    this.Assert(boxParent.FirstLayoutBoxActual != null, "Missing FirstLayoutBox!", throwException);

                    if (boxParent.FirstLayoutBox.AreLayoutBoxesCreatedFromContent)
                    {
                        this.Assert(!string.IsNullOrEmpty(boxText)
                            && (boxText.Length == 1 || !boxText.Contains(" "))
                            , "SpanLayoutBox not fragmented.", throwException);
                    }

                    Span boxSpan = (Span)box.AssociatedDocumentElement;

                    Paragraph expectedParent = null;
                    // The first paragraph seen for a Span is recorded, and every later box of that
                    // Span is compared against it.
                    if (parentDictionary.TryGetValue(boxSpan, out expectedParent))
                    {
                        this.Assert(expectedParent == boxParent, "Wrong parent Paragraph for Span!", throwException);
                    }
                    else
                    {
                        parentDictionary[boxSpan] = boxParent;
                    }
                }
            }
        }

        /// <summary>
        /// Replays the nesting with a stack of open start nodes. Each end node must close the start
        /// on top of the stack, with the same box and a matching pair link. Each leaf's parent must
        /// be the box on top of the stack.
        /// </summary>
        internal void VerifyProperParent(bool throwException)
        {
            if (stopVerification)
            {
                return;
            }

            Stack<BoxStartNode> temp = new Stack<BoxStartNode>();

            RadLinkedListNode<LayoutBox> node = this.boxCollection.First;

            var associatedElementsPerLevel = new List<DocumentElement>();
            // Depth starts at -1, so the root's start node is level 0.
            int level = -1;

            while (node != null)
            {
                if (node is BoxStartNode)
                {
                    temp.Push((BoxStartNode)node);
                    level++;

                    if (associatedElementsPerLevel.Count <= level)
                    {
                        associatedElementsPerLevel.Add(null);
                    }

                    if (associatedElementsPerLevel[level] != node.Value.AssociatedDocumentElement)
                    {
                        associatedElementsPerLevel[level] = node.Value.AssociatedDocumentElement;
                    }
                }
                else if (node is BoxEndNode)
                {
                    BoxEndNode end = (BoxEndNode)node;

                    this.Assert(temp.Count > 0, "Invalid collection structure", throwException);
                    BoxStartNode top = temp.Pop();

                    this.Assert(top.Value == end.Value, "Invalid Start/End Value", throwException);

                    if (top.End != end)
                    {
                        this.Assert(top.End == end, "Invalid Start/End pair structure", throwException);
                    }

                    this.Assert(end.Start == top, "Invalid start", throwException);

                    level--;
                }
                else
                {
                    BoxStartNode top = temp.ProbePeek();

                    if (top != null && node.Value.GetParent() != top.Value)
                    {
                        this.Assert(node.Value.Parent == top.Value, "Invalid parent", throwException);
                    }
                }

                node = node.Next;
            }
        }

        /// <summary>
        /// Lists one line per node, indented by four spaces per open container, with the node kind,
        /// box, ChildIndex, hash codes and element index. Sliced rows are marked SLICE. A start
        /// node is indented one step deeper before it prints. An end node prints at that depth and
        /// then removes one step.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            RadLinkedListNode<LayoutBox> node = this.boxCollection.First;
            string indentation = "";
            int containerNesting = 0;

            while (node != null)
            {
                if (node is BoxStartNode)
                {
                    indentation += "    ";
                    containerNesting++;
                }

                // An end node reached with no container open stops the listing.
                if (node is BoxEndNode && containerNesting == 0)
                {
                    break;
                }

                string sliceIndication = string.Empty;
                if (node.Value is TableRowLayoutBox && ((TableRowLayoutBox)node.Value).IsSlice)
                {
                    sliceIndication = "SLICE";
                }

                result.Append(indentation + " " + node.GetType().Name + " " + node.Value.ToString() + " " + node.Value.ChildIndex + "[" + node.Value.GetHashCode() + "] " +
                              "ADE[" + node.Value.AssociatedDocumentElement.GetHashCode() + "] " +
                              node.Value.AssociatedDocumentElement.ChildIndex + sliceIndication  + "\r\n");

                if (node is BoxEndNode)
                {
                    containerNesting--;
                    indentation =
                            indentation.Remove(0, 4);
                }

                node = node.Next;
            }

            return result.ToString();
        }

        #endregion
        #region Core Collection Operations

        /// <summary>
        ///     * Don't copy and paste the code duplicity away!
        /// </summary>
        /// <param name="boxNode"> The box node. </param>
        private static BoxNode GetNextSibling(BoxNode boxNode)
        {
            // An end node has no siblings. A container's next sibling is the node after its end,
            // and a leaf's is the node after it. If that node is an end node, the parent is
            // closing, so the result is null. For Start(P) a Start(C) x End(C) b End(P), the next
            // sibling of a is Start(C), then b, then null.
            if (boxNode is BoxEndNode)
            {
                return null;
            }

            BoxNode searchedBox = null;

            if (boxNode is BoxStartNode)
            {
                searchedBox = (BoxNode)((BoxStartNode)boxNode).End.Next;
            }
            else
            {
                searchedBox = (BoxNode)boxNode.Next;
            }


            if (searchedBox is BoxEndNode)
            {
                return null;
            }

            return searchedBox;
        }

        // Don't copy and paste the code duplicity away!
        private static BoxNode GetPreviousSibling(BoxNode boxNode)
        {
            // For a start node, only a directly preceding end node counts, and its paired start is
            // returned. This keeps a container sibling represented by its start node.
            if (boxNode is BoxEndNode)
            {
                return null;
            }

            BoxNode searchedBox = null;

            if (boxNode is BoxStartNode)
            {
                if (boxNode.Previous == null)
                {
                    return null;
                }

                BoxEndNode previousEnd = boxNode.Previous as BoxEndNode;

                if (previousEnd == null)
                {
                    return null;
                }

                return previousEnd.Start;
            }
            // A leaf's previous node is either a sibling or the parent's start node. An end node
            // before a leaf belongs to a container sibling, and its start node is returned, so the
            // node represents the sibling.
            searchedBox = (BoxNode)boxNode.Previous;

            if (searchedBox is BoxEndNode)
            {
                return ((BoxEndNode)searchedBox).Start;
            }


            // A start node before a leaf is the parent opening, so the leaf is the first child.
            if (searchedBox is BoxStartNode)
            {
                return null;
            }

            return searchedBox;
        }

        /// <summary>
        /// The children are empty exactly when the end node follows the start node directly.
        /// </summary>
        private static bool HasChildren(BoxStartNode boxStartNode)
        {
            return boxStartNode.Next != boxStartNode.End;
        }

        private static int GetChildrenCount(BoxStartNode boxStartNode)
        {
            if (!HasChildren(boxStartNode))
            {
                return 0;
            }

            // Steps over whole siblings, so Start(P) a Start(C) x End(C) b End(P) gives 3.
            int count = 0;
            BoxNode iter = GetFirstChild(boxStartNode);
            while (iter != null)
            {
                count++;
                iter = GetNextSibling(iter);
            }

            return count;
        }

        private static BoxNode GetFirstChild(BoxStartNode boxStartNode)
        {
            if (!HasChildren(boxStartNode))
            {
                return null;
            }

            return (BoxNode)boxStartNode.Next;
        }

        /// <summary>
        /// The node before the end node is either a leaf or the end of a container child. In the
        /// second case, its start node is returned.
        /// </summary>
        private static BoxNode GetLastChild(BoxStartNode startBoxNode)
        {
            if (!HasChildren(startBoxNode))
            {
                return null;
            }

            BoxNode lastChild = (BoxNode)startBoxNode.End.Previous;

            if (lastChild is BoxEndNode)
            {
                lastChild = ((BoxEndNode)lastChild).Start;
            }
            return lastChild;
        }

        #endregion
        #region Table Row operations

        /// <summary>
        /// Splits a row whose cells appear as adjacent pairs of boxes for the same TableCell. The
        /// second box of each pair moves into a new row inserted after tableRow. Cells without a
        /// second box get a fresh empty cell box, unless row-spanned-only mode applies. The two
        /// rows' cells are linked pair by pair, and the rows are linked to each other. Returns
        /// false, leaving no new row behind, when no pair is found or the new row would be empty.
        /// </summary>
        internal bool SplitTableRowToBoxes(TableRowLayoutBox tableRow, bool includeOnlyRowSpannedCells, out bool hasOnlyRowSpannedCells)
        {
            TableCell currentCellValue = null;
            bool hasVerticalMergedCells = true;
            List<TableCellLayoutBox> cellsToInclude = new List<TableCellLayoutBox>();
            hasOnlyRowSpannedCells = true;

            try
            {
                // get cells to add in new row
                foreach (TableCellLayoutBox child in tableRow.ChildLayoutBoxes)
                {
                    // For row [A, A', B, C, C'], the list becomes [A', null, C']. A' and C' are
                    // the second boxes of their pairs. The null stands for B, whose pair never
                    // arrived before C started.
                    if (child.AssociatedTableCell == currentCellValue)
                    {
                        cellsToInclude.Add(child);
                        // Stays true only if the caller asked for it and every paired cell either
                        // has a row span or has an empty second box.
                        includeOnlyRowSpannedCells &= currentCellValue.HasRowSpan || child.ChildLayoutBoxes.HasChildren == false;
                        hasOnlyRowSpannedCells &= child.AssociatedTableCell.HasRowSpan;

                        hasVerticalMergedCells = false;
                        currentCellValue = null;
                    }
                    else
                    {
                        if (currentCellValue != null)
                        {
                            cellsToInclude.Add(null);
                        }

                        currentCellValue = child.AssociatedTableCell;
                    }
                }

                // No pair was found, so the row is not split.
                if (hasVerticalMergedCells)
                {
                    hasOnlyRowSpannedCells = false;
                    return false;
                }

                // The row counts as row-spanned only when every paired cell has a row span or the
                // row-spanned-only request held.
                hasOnlyRowSpannedCells |= includeOnlyRowSpannedCells;

                TableRowLayoutBox newRowBox = (TableRowLayoutBox)tableRow.CreateLayoutElement();
                this.AddContainerSiblingAfter(tableRow, newRowBox);

                int i = 0;
                foreach (TableCellLayoutBox child in tableRow.ChildLayoutBoxes)
                {
                    TableCellLayoutBox included = i < cellsToInclude.Count ? cellsToInclude[i] : null;
                    if (included == null)
                    {
                        if (!hasOnlyRowSpannedCells)
                        {
                            if (includeOnlyRowSpannedCells == false)
                            {
                                this.AddContainerChildBefore(newRowBox, (LayoutBox)child.CreateLayoutElement());
                            }
                        }
                    }
                    else
                    {
                        // In row-spanned-only mode, a second box whose cell has no row span is
                        // dropped instead of moved.
                        if (includeOnlyRowSpannedCells && ((TableCell)included.AssociatedDocumentElement).HasRowSpan == false)
                        {
                            included.Unlink();
                            this.RemoveChild(included);
                        }
                        else
                        {
                            this.MoveContainerChild(newRowBox, included);
                        }
                    }

                    i++;
                }

                // A new row that received no cells is removed again, and the split is reported as
                // not done.
                if (!HasChildren(newRowBox))
                {
                    this.RemoveChild(newRowBox);
                    hasOnlyRowSpannedCells = false;
                    return false;
                }

                // link rows' cells
                TableCellLayoutBox prevRowCell = (TableCellLayoutBox)GetFirstChild(tableRow);
                TableCellLayoutBox nextRowCell = (TableCellLayoutBox)GetFirstChild(newRowBox);
                while (prevRowCell != null && nextRowCell != null)
                {
                    // Only boxes of the same TableCell are linked. When they differ, the first-row
                    // cell is skipped to find the match.
                    if (prevRowCell.AssociatedTableCell != nextRowCell.AssociatedTableCell)
                    {
                        prevRowCell = (TableCellLayoutBox)GetNextSibling(prevRowCell);
                        continue;
                    }

                    nextRowCell.LinkAfter(prevRowCell);
                    prevRowCell = (TableCellLayoutBox)GetNextSibling(prevRowCell);
                    nextRowCell = (TableCellLayoutBox)GetNextSibling(nextRowCell);
                }

                newRowBox.LinkAfter(tableRow);

                return true;
            }
            finally
            {
                // Row verification runs on every exit, including the early returns and exceptions.
                tableRow.VerifyRowBoxes();
            }
        }

        /// <summary>
        /// Merges secondRow into firstRow. Each cell of the second row hands its content to the
        /// first-row cell of the same TableCell and is then removed. The second row is then
        /// unlinked, emptied and removed, and firstRow is invalidated.
        /// </summary>
        public void MergeTableRowBoxes(TableRowLayoutBox firstRow, TableRowLayoutBox secondRow)
        {
            try
            {
                TableCellLayoutBox rowCell1 = (TableCellLayoutBox)firstRow.ChildLayoutBoxes.First;
                TableCellLayoutBox rowCell2 = (TableCellLayoutBox)secondRow.ChildLayoutBoxes.First;

                LayoutBox prevRowCell = null;

                while (rowCell1 != null && rowCell2 != null)
                {
                    // First-row cells with no counterpart are skipped; the second-row cell waits
                    // for its match.
                    if (rowCell1.AssociatedTableCell != rowCell2.AssociatedTableCell)
                    {
                        rowCell1 = (TableCellLayoutBox)GetNextSibling(rowCell1);
                        continue;
                    }

                    this.MoveBoxContent(rowCell2, rowCell1);
                    prevRowCell = rowCell2;
                    prevRowCell.MergedWithBox = rowCell1;
                    rowCell2.Unlink();

                    // Both cells advance before rowCell2 is removed, because the sibling walk
                    // reads rowCell2's node links.
                    rowCell1 = (TableCellLayoutBox)GetNextSibling(rowCell1);
                    rowCell2 = (TableCellLayoutBox)GetNextSibling(rowCell2);
                    this.RemoveChild(prevRowCell);
                }

                secondRow.Unlink();

                BoxStartNode start = (BoxStartNode)secondRow.Node;
                BoxEndNode end = start.End;

                // Linking the start node straight to the end node leaves the row empty, so
                // RemoveChild takes out only its two bracket nodes, without removing any leftover
                // cells one by one.
                start.Next = end;
                end.Previous = start;

                secondRow.MergedWithBox = firstRow;
                this.RemoveChild(secondRow);
                firstRow.InvalidateMeasure();
                firstRow.InvalidateArrange();
            }
            finally
            {
                firstRow.VerifyRowBoxes();
            }
        }

        /// <summary>
        /// Moves fromBox's whole child range to the end of toBox's children, and leaves fromBox
        /// empty. An empty fromBox leaves both boxes unchanged.
        /// </summary>
        internal void MoveBoxContent(LayoutBox fromBox, LayoutBox toBox)
        {
            if (!HasChildren(fromBox))
            {
                return;
            }

            LayoutBox oldLastChild = GetLastChild(toBox);

            BoxStartNode toStart = (BoxStartNode)toBox.Node;
            BoxEndNode toEnd = toStart.End;

            BoxStartNode fromStart = (BoxStartNode)fromBox.Node;
            BoxEndNode fromEnd = fromStart.End;

            // The range runs from fromBox's first child node to the node before its end. Both
            // bounds are read before fromBox's pair is relinked.
            this.boxCollection.AddRangeBefore(toEnd, fromStart.Next, fromEnd.Previous);

            fromStart.Next = fromEnd;
            fromEnd.Previous = fromStart;

            toBox.InvalidateMeasureUpToTheRoot();
            toBox.InvalidateArrangeUpToTheRoot();
            fromBox.MergedWithBox = toBox;

            // Merging forward from toBox's former last child lets boundary boxes join. For
            // example, cell1 [P1a] and cell2 [P1b, P2] become cell1 [P1a, P1b, P2], and P1a
            // absorbs P1b if ShouldMerge allows.
            if (oldLastChild != null)
            {
                this.MergeContainers(oldLastChild);
            }
        }

        private void MoveContainerChild(LayoutBox toBox, LayoutBox childBox)
        {
            BoxStartNode start = (BoxStartNode)childBox.Node;
            BoxEndNode end = start.End;

            // remove
            start.Previous.Next = end.Next;
            // Splices the start..end range out by linking its outer neighbours together. Its
            // internal links are kept, so AddContainerChildBefore can reinsert it whole as toBox's
            // last child. Nodes must exist on both sides of the range.
            end.Next.Previous = start.Previous;

            this.AddContainerChildBefore(toBox, childBox);
        }

        /// <summary>
        /// Cuts the row's start..end range out of the list and clears its outer links. The range
        /// stays internally linked, and its surrounding nodes are joined directly.
        /// </summary>
        internal void DetachTableRowBox(TableRowLayoutBox rowBox)
        {
            rowBox.GetRootDocument();
            BoxStartNode start = (BoxStartNode)rowBox.Node;

            start.Previous.Next = start.End.Next;
            start.End.Next.Previous = start.Previous;

            start.Previous = null;
            start.End.Next = null;
        }

        /// <summary>
        /// Same splice as DetachTableRowBox, for any container. The box must have nodes on both
        /// sides in the list.
        /// </summary>
        internal static void Detach(LayoutBox boxToDetach)
        {
            BoxStartNode start = (BoxStartNode)boxToDetach.Node;
            BoxEndNode end = start.End;
            start.Previous.Next = end.Next;
            end.Next.Previous = start.Previous;

            start.Previous = null;
            end.Next = null;
        }

        #endregion

        /// <summary>
        /// Created on first use with this collection as its owner, then returned on every later
        /// call.
        /// </summary>
        internal LeafLayoutBoxEmptyLayoutElementCollection GetEmptyChildrenCollection()
        {
            if (this.leafLayoutBoxEmptyChildrenCollection == null)
            {
                this.leafLayoutBoxEmptyChildrenCollection = new LeafLayoutBoxEmptyLayoutElementCollection(this);
            }

            return this.leafLayoutBoxEmptyChildrenCollection;
        }
    }
}
