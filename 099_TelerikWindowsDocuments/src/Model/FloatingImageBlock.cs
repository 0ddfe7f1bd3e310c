namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A floating block that shows an image.
    /// </summary>
    public class FloatingImageBlock : FloatingBlock
    {
        private ImageInline imageInline;

        public FloatingImageBlock()
        {
            this.imageInline = new ImageInline();
        }

        /// <summary>
        /// A copy of the block, with a copy of its image.
        /// </summary>
        public FloatingImageBlock(FloatingImageBlock other)
            : base(other)
        {
            this.imageInline = new ImageInline(other.ImageInline);
        }

        public ImageInline ImageInline
        {
            get
            {
                return this.imageInline;
            }
            set
            {
                this.imageInline = value;
                this.InvalidateAssociatedBoxesLayout();
            }
        }

        public override DocumentElement Content
        {
            get
            {
                return this.imageInline;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new FloatingImageBlock();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            this.imageInline = new ImageInline(((FloatingImageBlock)fromElement).ImageInline);
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }
}
