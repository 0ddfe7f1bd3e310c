namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Base class for the elements whose children are blocks: sections and table cells.
    /// </summary>
    public abstract class BlockContainerBase : DocumentElement, IBlockContainer
    {
        private readonly BlockCollection blocks;

        protected BlockContainerBase()
        {
            this.blocks = new BlockCollection(this.DocumentElements);
        }

        /// <summary>
        /// Gets the paragraphs and tables of the container.
        /// </summary>
        public BlockCollection Blocks
        {
            get
            {
                return this.blocks;
            }
        }

        /// <summary>
        /// Drops the empty formatting spans left at the end of the container's blocks.
        /// </summary>
        internal void CleanEmptyFormattingSpan()
        {
            foreach (Block block in this.blocks)
            {
                block.CleanEmptyFormattingSpan();
            }
        }
    }
}
