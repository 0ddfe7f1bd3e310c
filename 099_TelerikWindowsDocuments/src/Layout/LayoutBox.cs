using System;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// A box of the layout tree that shows (a fragment of) a <see cref="DocumentElement"/>. The
    /// tree is kept as one flat list of nodes in a <see cref="DocumentStructureCollection"/>: a
    /// leaf box has one node, a container box a start and an end node with its children between
    /// them. The document model lives in this tree too: an element's children are the elements of
    /// the children of its boxes.
    /// </summary>
    public abstract class LayoutBox : LayoutElement
    {
        /// <summary>
        /// The height taken so far by the children measured in the current pass.
        /// </summary>
        protected float currentY;

        private DocumentElement associatedDocumentElement;
        private LayoutElementCollection childLayoutBoxes;

        /// <summary>
        /// Creates a box that sets up its own structure later (the document's root box).
        /// </summary>
        protected LayoutBox(DocumentElement associatedDocumentElement)
        {
            this.associatedDocumentElement = associatedDocumentElement;
        }

        protected LayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection)
            : this(associatedDocumentElement, collection, false)
        {
        }

        /// <summary>
        /// Creates a box for <paramref name="associatedDocumentElement"/> in
        /// <paramref name="collection"/>; without a collection the box starts one of its own.
        /// </summary>
        protected LayoutBox(DocumentElement associatedDocumentElement, DocumentStructureCollection collection, bool isFragment)
            : this(associatedDocumentElement)
        {
            this.IsFragment = isFragment;
            this.DocumentCollection = collection ?? new DocumentStructureCollection(this);
            this.CreateChildrenCollection(this.DocumentCollection);
        }

        /// <summary>
        /// Occurs before the box leaves or changes its place in the structure.
        /// </summary>
        public event EventHandler ElementStructureChanging;

        /// <summary>
        /// Occurs after the box left or changed its place in the structure.
        /// </summary>
        public event EventHandler ElementStructureChanged;

        /// <summary>
        /// Gets or sets the document element the box shows.
        /// </summary>
        public DocumentElement AssociatedDocumentElement
        {
            get
            {
                return this.associatedDocumentElement;
            }

            set
            {
                if (!object.ReferenceEquals(this.associatedDocumentElement, value))
                {
                    this.associatedDocumentElement = value;
                    this.OnAssociateDocumentElementChanged();
                }
            }
        }

        /// <summary>
        /// Gets the node of the box in the box list: the start node of a container.
        /// </summary>
        public BoxNode Node { get; internal set; }

        /// <summary>
        /// Gets the structure collection the box belongs to.
        /// </summary>
        public DocumentStructureCollection DocumentCollection { get; internal set; }

        /// <summary>
        /// Gets the child boxes.
        /// </summary>
        public LayoutElementCollection ChildLayoutBoxes
        {
            get
            {
                return this.childLayoutBoxes;
            }
        }

        public override LayoutElementCollection Children
        {
            get
            {
                return this.childLayoutBoxes;
            }
        }

        /// <summary>
        /// Gets or sets the index of the box among its siblings, as of the last measure.
        /// </summary>
        public int ChildIndex { get; set; }

        /// <summary>
        /// Gets the depth of the box in the tree: 0 for the document, one more for each level.
        /// </summary>
        public int TreeLevel { get; protected internal set; }

        /// <summary>
        /// Gets the parent as the box list says, also while <see cref="LayoutElement.Parent"/>
        /// has not been set by a measure yet.
        /// </summary>
        public LayoutBox ValidParent
        {
            get
            {
                return this.Node != null ? DocumentStructureCollection.GetParent(this) : this.Parent;
            }
        }

        /// <summary>
        /// Gets whether the box can have children; leaves (inline boxes) cannot.
        /// </summary>
        public virtual bool IsContainerBox
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the box has been taken out of the structure.
        /// </summary>
        public bool IsRemoved { get; private set; }

        /// <summary>
        /// Gets or sets whether the parent should drop the box once its measure is done.
        /// </summary>
        public bool PendingRemove { get; set; }

        /// <summary>
        /// Gets whether the box is a continuation of the box before it for the same element.
        /// </summary>
        public bool IsFragment { get; private set; }

        /// <summary>
        /// Gets whether the box is a copy made for showing (a repeated table header row).
        /// </summary>
        public bool IsClone { get; private set; }

        /// <summary>
        /// Gets the box a clone was made from.
        /// </summary>
        public LayoutBox SourceLayoutBox { get; private set; }

        /// <summary>
        /// Gets the box this one was merged into, when two fragments became one.
        /// </summary>
        public LayoutBox MergedWithBox { get; internal set; }

        /// <summary>
        /// Gets whether the box is the first box of its element.
        /// </summary>
        public bool IsFirstBox
        {
            get
            {
                return this.associatedDocumentElement != null && object.ReferenceEquals(this.associatedDocumentElement.FirstLayoutBoxActual, this);
            }
        }

        /// <summary>
        /// Gets whether no later box shows the same element.
        /// </summary>
        public virtual bool IsLastBox
        {
            get
            {
                return this.GetNextAssociatedLayoutBox() == null;
            }
        }

        /// <summary>
        /// Gets whether the box is the first child of its parent.
        /// </summary>
        public bool IsFirstChild
        {
            get
            {
                return DocumentStructureCollection.GetPreviousSibling(this) == null;
            }
        }

        /// <summary>
        /// Gets whether the box is the last child of its parent.
        /// </summary>
        public bool IsLastChild
        {
            get
            {
                return DocumentStructureCollection.GetNextSibling(this) == null;
            }
        }

        /// <summary>
        /// Gets or sets where the content sits in the box.
        /// </summary>
        public ContentAlignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets the column of the section that the box was placed in; null outside columns.
        /// </summary>
        public int? SectionColumnIndex { get; internal set; }

        /// <summary>
        /// Gets whether the box is a cell or section that starts a page region of its own.
        /// </summary>
        public virtual bool IsTopContainer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether the box can be split in two.
        /// </summary>
        public virtual bool IsSplittable
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsReadonly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether the box keeps its width when it ends a line.
        /// </summary>
        public virtual bool HasWidthAtTheEndOfLine
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the offset of the baseline from the top of the box.
        /// </summary>
        public virtual float BaselineOffset
        {
            get
            {
                return this.DesiredSize.Height;
            }
        }

        /// <summary>
        /// Gets the number of caret positions in the box.
        /// </summary>
        public virtual int PositionsCountInBox
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the text the box shows.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets whether the box shows a formatting symbol (tab, break, paragraph end).
        /// </summary>
        public virtual bool IsFormattingSymbol
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether the caret may stand in the box.
        /// </summary>
        public virtual bool IsValidPosition
        {
            get
            {
                return !this.IsRemoved;
            }
        }

        /// <summary>
        /// Gets whether the children stay within the bounds of the box, so that a box outside
        /// the visible area hides all its children.
        /// </summary>
        public virtual bool BoundsChildBoxes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets whether the child boxes were made from the element's content.
        /// </summary>
        public bool AreLayoutBoxesCreatedFromContent { get; protected internal set; }

        /// <summary>
        /// Gets whether the box makes its child boxes from the element's content.
        /// </summary>
        protected virtual bool CanCreateLayoutBoxesFromContent
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether the parent stops a split here instead of splitting itself too.
        /// </summary>
        internal virtual bool ShouldInterruptCreateNewFragment
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the document the box belongs to.
        /// </summary>
        public RadDocument GetRootDocument()
        {
            return this.associatedDocumentElement != null ? this.associatedDocumentElement.GetRootDocument() : null;
        }

        /// <summary>
        /// Gets the parent as the box list says.
        /// </summary>
        public LayoutBox GetParent()
        {
            return DocumentStructureCollection.GetParent(this);
        }

        /// <summary>
        /// Gets the nearest ancestor of type <typeparamref name="T"/>.
        /// </summary>
        public T GetParentOfType<T>() where T : LayoutBox
        {
            for (LayoutBox box = this.Parent ?? this.ValidParent; box != null; box = box.Parent ?? box.ValidParent)
            {
                T result = box as T;
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the section box the box is in (the page).
        /// </summary>
        public SectionLayoutBox GetCurrentSectionBox()
        {
            return this as SectionLayoutBox ?? this.GetParentOfType<SectionLayoutBox>();
        }

        public LayoutBox GetNextSibling()
        {
            return DocumentStructureCollection.GetNextSibling(this);
        }

        public LayoutBox GetPreviousSibling()
        {
            return DocumentStructureCollection.GetPreviousSibling(this);
        }

        /// <summary>
        /// Gets the box before this one in the structure, within <paramref name="owner"/> when one is given.
        /// </summary>
        public LayoutBox GetPreviousSiblingForDocumentElement(DocumentElement owner = null)
        {
            return DocumentStructureCollection.GetPreviousSiblingForDocumentElement(this, owner);
        }

        /// <summary>
        /// Gets the box after this one in the structure, within <paramref name="owner"/> when one is given.
        /// </summary>
        public LayoutBox GetNextSiblingForDocumentElement(DocumentElement owner = null)
        {
            return DocumentStructureCollection.GetNextSiblingForDocumentElement(this, owner);
        }

        public LayoutBox GetPreviousSiblingForDocumentElementOnSamelevel(DocumentElement owner)
        {
            return DocumentStructureCollection.GetPreviousSiblingForDocumentElementOnSamelevel(this, owner);
        }

        public LayoutBox GetNextSiblingForDocumentElementOnSameLevel(DocumentElement owner = null)
        {
            return DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel(this, owner);
        }

        /// <summary>
        /// Gets the next box that shows the same element.
        /// </summary>
        public LayoutBox GetNextAssociatedLayoutBox()
        {
            return DocumentStructureCollection.GetNextAssociatedLayoutBox(this, this.associatedDocumentElement);
        }

        /// <summary>
        /// Gets the next box that shows the given element (a section's continuation after a slice).
        /// </summary>
        public LayoutBox GetNextAssociatedLayoutBox(DocumentElement associatedDocumentElement)
        {
            return DocumentStructureCollection.GetNextAssociatedLayoutBox(this, associatedDocumentElement);
        }

        internal override void SetParent(LayoutBox newParent)
        {
            if (newParent != null)
            {
                this.TreeLevel = newParent.TreeLevel + 1;
                if (newParent.DocumentCollection != null)
                {
                    this.DocumentCollection = newParent.DocumentCollection;
                }
            }

            base.SetParent(newParent);
        }

        /// <summary>
        /// Checks a box before it becomes a child; a leaf box takes no children.
        /// </summary>
        internal virtual void ValidateChild(LayoutBox child)
        {
            if (!this.IsContainerBox)
            {
                throw new InvalidOperationException("A leaf box cannot have children.");
            }
        }

        /// <summary>
        /// Gets the handler that moves the caret through the box.
        /// </summary>
        public virtual PositionHandler GetPositionHandler()
        {
            return new ContainerPositionHandler(this);
        }

        /// <summary>
        /// Asks whether the box may grow by <paramref name="desiredHeight"/>: true if it fits,
        /// false if it has to break, null if it can never fit.
        /// </summary>
        internal bool? CanGrowVertically(float desiredHeight)
        {
            return this.CanGrowVerticallyOverride(desiredHeight);
        }

        /// <summary>
        /// A box has no limit of its own: it asks its parent.
        /// </summary>
        protected virtual bool? CanGrowVerticallyOverride(float desiredHeight)
        {
            LayoutBox parent = this.Parent;
            return parent != null ? parent.CanGrowVertically(desiredHeight) : true;
        }

        /// <summary>
        /// The height the boxes being measured inside this one have already taken.
        /// </summary>
        internal float GetBoxDesiredGrow()
        {
            float grow = 0;
            if (this.DocumentCollection == null)
            {
                return grow;
            }

            foreach (LayoutBox box in this.DocumentCollection.EnumerationStack)
            {
                if (object.ReferenceEquals(box, this))
                {
                    break;
                }

                grow += box.currentY;
            }

            return grow;
        }

        /// <summary>
        /// Splits the box before <paramref name="fromChild"/>: a new fragment of the same element
        /// follows the box and takes that child and the ones after it (none when null). Unless the
        /// parent stops splits, it splits itself before the new fragment, which so moves on to the
        /// parent's next fragment (the next page).
        /// </summary>
        public virtual void CreateNewFragment(LayoutBox fromChild)
        {
            LayoutBox newFragment = (LayoutBox)this.CreateLayoutElement();
            LayoutBox parent = this.Parent;
            this.DocumentCollection.SplitContainer(this, fromChild, newFragment);
            if (parent != null)
            {
                if (parent.ShouldInterruptCreateNewFragment)
                {
                    return;
                }

                parent.RemoveChildOnCreatingNewFragment(newFragment);
                parent.CreateNewFragment(newFragment);
            }
        }

        /// <summary>
        /// Splits a leaf box so that the first part fits <paramref name="availableWidth"/>; returns
        /// the rest, or null when the box cannot be split.
        /// </summary>
        public virtual LayoutBox CreateNewFragment(float availableWidth, bool isFirstBoxInLine)
        {
            return null;
        }

        /// <summary>
        /// Called on the parent before it splits itself at a child's new fragment; the child
        /// leaves the measure of this fragment.
        /// </summary>
        internal virtual void RemoveChildOnCreatingNewFragment(LayoutBox box)
        {
            box.InvalidateMeasure();
        }

        /// <summary>
        /// Gets whether <paramref name="nextLayoutBox"/> is a fragment of the same element that
        /// can be merged into this box.
        /// </summary>
        internal virtual bool ShouldMerge(LayoutBox nextLayoutBox)
        {
            return nextLayoutBox != null
                && nextLayoutBox.GetType() == this.GetType()
                && object.ReferenceEquals(nextLayoutBox.associatedDocumentElement, this.associatedDocumentElement);
        }

        /// <summary>
        /// Takes in the content of the next fragment; containers get their children moved by
        /// the structure collection, so there is nothing left to take.
        /// </summary>
        public virtual void MergeWithNext(LayoutBox nextLayoutBox)
        {
        }

        /// <summary>
        /// Puts <paramref name="newBoxToLink"/> in the place of this box in the flow order of the
        /// fragments, leaving the children where they are; only flow-ordered boxes have such an order.
        /// </summary>
        internal virtual void UnlinkBoxWithoutChildren(LayoutBox newBoxToLink)
        {
        }

        /// <summary>
        /// Makes a clone of the box without children, for showing the same content twice.
        /// </summary>
        internal virtual LayoutBox Clone(LayoutBoxCloneContext context)
        {
            LayoutBox clone = (LayoutBox)this.CreateLayoutElement();
            clone.IsClone = true;
            clone.SourceLayoutBox = this;
            this.ClonePropertiesTo(clone, context);
            return clone;
        }

        /// <summary>
        /// Copies what a clone shows besides its children.
        /// </summary>
        internal virtual void ClonePropertiesTo(LayoutBox clone, LayoutBoxCloneContext context)
        {
            clone.ChildIndex = this.ChildIndex;
            clone.TreeLevel = this.TreeLevel;
            clone.SectionColumnIndex = this.SectionColumnIndex;
        }

        /// <summary>
        /// Fills this clone with clones of the children of <paramref name="source"/>, all the way down.
        /// </summary>
        internal void CloneChildLayoutBoxesFrom(LayoutBox source, LayoutBoxCloneContext context)
        {
            foreach (LayoutBox child in source.ChildLayoutBoxes)
            {
                LayoutBox childClone = child.Clone(context);
                this.ChildLayoutBoxes.Add(childClone);
                childClone.CloneChildLayoutBoxesFrom(child, context);
            }
        }

        /// <summary>
        /// Makes an empty box of the same kind for the same element.
        /// </summary>
        public LayoutBox CreateShallowCopy()
        {
            return (LayoutBox)this.CreateLayoutElement();
        }

        /// <summary>
        /// Marks the box and its ancestors for a new measure after an edit of the content.
        /// </summary>
        public void InvalidateLayoutAfterEdit()
        {
            this.InvalidateMeasureUpToTheRoot();
        }

        internal void CallOnElementStructureChanging()
        {
            this.OnElementStructureChanging();
        }

        /// <summary>
        /// Reports a change of the box's place; <paramref name="isRemoved"/> tells that the box
        /// left the structure.
        /// </summary>
        internal void CallOnElementStructureChanged(bool isRemoved)
        {
            this.IsRemoved = isRemoved;
            this.OnElementStructureChanged();
        }

        protected virtual void OnElementStructureChanging()
        {
            if (this.ElementStructureChanging != null)
            {
                this.ElementStructureChanging(this, EventArgs.Empty);
            }
        }

        protected virtual void OnElementStructureChanged()
        {
            if (this.ElementStructureChanged != null)
            {
                this.ElementStructureChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnAssociateDocumentElementChanged()
        {
        }

        /// <summary>
        /// Makes the collection of child boxes: the box's range in <paramref name="collection"/>
        /// for a container, an empty one for a leaf.
        /// </summary>
        protected void CreateChildrenCollection(DocumentStructureCollection collection)
        {
            this.childLayoutBoxes = this.IsContainerBox
                ? new LayoutElementCollection(this, collection)
                : collection.GetEmptyChildrenCollection();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.GetType().Name, this.associatedDocumentElement != null ? this.associatedDocumentElement.GetType().Name : "no element");
        }
    }
}
