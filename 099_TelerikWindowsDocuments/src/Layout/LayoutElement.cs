using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// An element of the document layout: it is measured against an available size, which gives
    /// its <see cref="DesiredSize"/>, and arranged in a rectangle of its parent, which gives its
    /// <see cref="BoundingRectangle"/>. Both steps are skipped while they are valid for the same
    /// input; invalidating one invalidates the other, since a new size means a new arrangement.
    /// </summary>
    public abstract class LayoutElement
    {
        private LayoutBox parent;

        /// <summary>
        /// Gets the parent box in the layout, or null for the root and for a detached box.
        /// </summary>
        public LayoutBox Parent
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// Gets the child elements.
        /// </summary>
        public abstract LayoutElementCollection Children { get; }

        /// <summary>
        /// Gets the size the element asked for in the last measure.
        /// </summary>
        public SizeF DesiredSize { get; private set; }

        /// <summary>
        /// Gets the rectangle of the element relative to its parent, from the last arrange.
        /// </summary>
        public RectangleF BoundingRectangle { get; internal set; }

        /// <summary>
        /// Gets the rectangle of the element relative to the document's root.
        /// </summary>
        public virtual RectangleF ControlBoundingRectangle
        {
            get
            {
                RectangleF rectangle = this.BoundingRectangle;
                if (this.parent != null)
                {
                    RectangleF parentRectangle = this.parent.ControlBoundingRectangle;
                    rectangle.X += parentRectangle.X;
                    rectangle.Y += parentRectangle.Y;
                }

                return rectangle;
            }
        }

        /// <summary>
        /// Gets <see cref="ControlBoundingRectangle"/> cut to the ancestors that clip their children.
        /// </summary>
        public RectangleF ClippedControlBoundingRectangle
        {
            get
            {
                RectangleF rectangle = this.ControlBoundingRectangle;
                for (LayoutBox ancestor = this.parent; ancestor != null; ancestor = ancestor.Parent)
                {
                    if (ancestor.ClipChildren)
                    {
                        rectangle.Intersect(ancestor.ControlBoundingRectangle);
                    }
                }

                return rectangle;
            }
        }

        /// <summary>
        /// Gets the rectangle of the element in its own coordinates.
        /// </summary>
        public RectangleF LocalBoundingRectangle
        {
            get
            {
                return new RectangleF(PointF.Empty, this.BoundingRectangle.Size);
            }
        }

        /// <summary>
        /// Gets the available size of the last measure.
        /// </summary>
        public SizeF PreviousConstraint { get; private set; }

        /// <summary>
        /// Gets the rectangle of the last arrange.
        /// </summary>
        public RectangleF PreviousArrangeRect { get; private set; }

        public bool IsMeasureValid { get; private set; }

        public bool IsArrangeValid { get; private set; }

        /// <summary>
        /// Gets whether the element draws anything itself.
        /// </summary>
        public virtual bool HasVisualRepresentation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the children are cut to the bounds of this element.
        /// </summary>
        internal virtual bool ClipChildren
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Creates an empty element of the same kind, for the same document element, used as the
        /// next fragment when this one is split.
        /// </summary>
        public abstract LayoutElement CreateLayoutElement();

        public void Measure(SizeF availableSize)
        {
            if (this.IsMeasureValid && this.PreviousConstraint == availableSize)
            {
                return;
            }

            this.PreviousConstraint = availableSize;
            this.IsMeasureValid = true;
            SizeF desiredSize = this.MeasureOverride(availableSize);
            if (desiredSize != this.DesiredSize)
            {
                this.DesiredSize = desiredSize;
                this.IsArrangeValid = false;
            }
        }

        /// <summary>
        /// Sets the size the element is given by its parent after measuring (a table sets its cells
        /// and rows to the row heights); <paramref name="validateMeasure"/> marks the measure valid too.
        /// </summary>
        internal void SetDesiredSize(SizeF desiredSize, bool validateMeasure)
        {
            if (desiredSize != this.DesiredSize)
            {
                this.DesiredSize = desiredSize;
                this.IsArrangeValid = false;
            }

            if (validateMeasure)
            {
                this.IsMeasureValid = true;
            }
        }

        public void Arrange(RectangleF finalRect)
        {
            if (this.IsArrangeValid && this.PreviousArrangeRect == finalRect)
            {
                return;
            }

            this.PreviousArrangeRect = finalRect;
            this.IsArrangeValid = true;
            SizeF arrangedSize = this.ArrangeOverride(finalRect.Size);
            this.BoundingRectangle = new RectangleF(finalRect.Location, arrangedSize);
        }

        public void InvalidateMeasure()
        {
            this.InvalidateMeasure(false);
        }

        /// <summary>
        /// Marks the measure (and so the arrange) invalid; with <paramref name="invalidateParents"/>
        /// the ancestors' too, since their size depends on this one.
        /// </summary>
        public void InvalidateMeasure(bool invalidateParents)
        {
            this.IsMeasureValid = false;
            this.IsArrangeValid = false;
            this.OnInvalidateMeasure();
            if (invalidateParents && this.parent != null)
            {
                this.parent.InvalidateMeasure(true);
            }
        }

        public void InvalidateArrange()
        {
            this.IsArrangeValid = false;
        }

        public void InvalidateMeasureUpToTheRoot()
        {
            this.InvalidateMeasure(true);
        }

        public void InvalidateArrangeUpToTheRoot()
        {
            for (LayoutElement element = this; element != null; element = element.parent)
            {
                element.InvalidateArrange();
            }
        }

        /// <summary>
        /// Sets the parent box and raises <see cref="ParentChanged"/> when it changes.
        /// </summary>
        internal virtual void SetParent(LayoutBox newParent)
        {
            if (object.ReferenceEquals(this.parent, newParent))
            {
                return;
            }

            this.parent = newParent;
            this.OnParentChanged();
        }

        /// <summary>
        /// Occurs when the parent box changes.
        /// </summary>
        public event EventHandler ParentChanged;

        protected virtual void OnParentChanged()
        {
            if (this.ParentChanged != null)
            {
                this.ParentChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnInvalidateMeasure()
        {
        }

        /// <summary>
        /// Measures the children against the same size and stacks them: the widest child gives
        /// the width, the heights add up.
        /// </summary>
        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            float width = 0;
            float height = 0;
            foreach (LayoutBox child in this.Children)
            {
                child.Measure(availableSize);
                width = Math.Max(width, child.DesiredSize.Width);
                height += child.DesiredSize.Height;
            }

            return new SizeF(width, height);
        }

        /// <summary>
        /// Places the children one under the other, each as wide as this element.
        /// </summary>
        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            float y = 0;
            foreach (LayoutBox child in this.Children)
            {
                child.Arrange(new RectangleF(new PointF(0, y), new SizeF(finalSize.Width, child.DesiredSize.Height)));
                y += child.DesiredSize.Height;
            }

            return finalSize;
        }
    }
}
