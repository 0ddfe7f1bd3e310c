namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Base class for the elements that stack vertically in a block container: paragraphs and tables.
    /// </summary>
    public abstract class Block : DocumentElement
    {
        /// <summary>
        /// The space the block keeps free on its left side; none unless a block type says so.
        /// </summary>
        internal virtual float LeftMargin
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The space the block keeps free on its right side; none unless a block type says so.
        /// </summary>
        internal virtual float RightMargin
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Drops an empty span left only to carry formatting; a block type without such spans
        /// has nothing to drop.
        /// </summary>
        internal virtual void CleanEmptyFormattingSpan()
        {
        }
    }
}
