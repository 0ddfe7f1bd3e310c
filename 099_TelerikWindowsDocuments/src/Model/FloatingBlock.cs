using System.Windows;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// An inline anchored in a paragraph whose content (an image, a UI element) is laid out at its own position
    /// (FloatingBlockLayoutBox): horizontally and vertically from a reference, with a margin, the text wrapping around
    /// it as WrappingStyle says. Changing how it lies invalidates the layout of the boxes that show it.
    /// </summary>
    public abstract class FloatingBlock : AnnotationMarkerBase
    {
        private FloatingBlockHorizontalPosition horizontalPosition = new FloatingBlockHorizontalPosition();
        private FloatingBlockVerticalPosition verticalPosition = new FloatingBlockVerticalPosition();
        private WrappingStyle wrappingStyle = WrappingStyle.Square;
        private Thickness margin;
        private bool allowOverlap = true;

        protected FloatingBlock()
        {
        }

        protected FloatingBlock(FloatingBlock other)
        {
            this.CopyPositionFrom(other);
        }

        /// <summary>
        /// Gets the element the block shows; its first layout box is measured inside the floating box.
        /// </summary>
        public abstract DocumentElement Content { get; }

        public FloatingBlockHorizontalPosition HorizontalPosition
        {
            get
            {
                return this.horizontalPosition;
            }
            set
            {
                this.horizontalPosition = value ?? new FloatingBlockHorizontalPosition();
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public FloatingBlockVerticalPosition VerticalPosition
        {
            get
            {
                return this.verticalPosition;
            }
            set
            {
                this.verticalPosition = value ?? new FloatingBlockVerticalPosition();
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public WrappingStyle WrappingStyle
        {
            get
            {
                return this.wrappingStyle;
            }
            set
            {
                this.wrappingStyle = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets or sets the distance the text keeps from the block.
        /// </summary>
        public Thickness Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                this.margin = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets the margin that counts in the layout: none for a block that the text does not flow around.
        /// </summary>
        public Thickness EffectiveMargin
        {
            get
            {
                return this.AffectsLayout ? this.margin : new Thickness(0);
            }
        }

        /// <summary>
        /// Gets or sets whether the block may lie over another floating block.
        /// </summary>
        public bool AllowOverlap
        {
            get
            {
                return this.allowOverlap;
            }
            set
            {
                this.allowOverlap = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        /// <summary>
        /// Gets whether the text flows around the block (it lies neither behind nor in front of the text).
        /// </summary>
        public bool AffectsLayout
        {
            get
            {
                return this.wrappingStyle != WrappingStyle.BehindText && this.wrappingStyle != WrappingStyle.InFrontOfText;
            }
        }

        /// <summary>
        /// The caret keeps the position before the block.
        /// </summary>
        public override bool SkipPositionBefore
        {
            get
            {
                return false;
            }
        }

        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new FloatingBlockLayoutBox(this, documentCollection);
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            this.CopyPositionFrom((FloatingBlock)fromElement);
        }

        private void CopyPositionFrom(FloatingBlock other)
        {
            this.horizontalPosition = other.horizontalPosition;
            this.verticalPosition = other.verticalPosition;
            this.wrappingStyle = other.wrappingStyle;
            this.margin = other.margin;
            this.allowOverlap = other.allowOverlap;
        }
    }
}
