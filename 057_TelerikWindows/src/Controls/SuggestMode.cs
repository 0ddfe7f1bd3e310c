/*
 * Suggest-only mode. It never writes into the text box and does nothing before an edit. After a
 * user edit it restores the saved highlight index, or clears the highlight while the user is
 * deleting.
 */
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    internal class SuggestMode : AutoCompleteModeBase
    {
        public SuggestMode() : base()
        {
        }

        protected internal override void OnTextSourceTextChangedByUserInteraction()
        {
            this.HighlightedIndex = this.IsDeleting ? -1 : this.HighlightedIndexInternal;
        }

        protected override void OnTextSourcePreviewTextChangedByUserInteraction()
        {
        }

        /// <summary>
        /// Wraps in both directions. With ItemsCount 4, 4 becomes 0 and -1 becomes 3. With
        /// ItemsCount 0, Down from -1 lands on 0.
        /// </summary>
        protected override void HighlightIndex(int value)
        {
            if (this.HighlightedIndex != value)
            {
                if (value < this.ItemsCount && value >= 0)
                {
                    this.HighlightedIndex = value;
                }
                else if (value >= this.ItemsCount)
                {
                    this.HighlightedIndex = 0;
                }
                else
                {
                    this.HighlightedIndex = this.ItemsCount - 1;
                }
            }
        }

        private void HighlightNextItem()
        {
            this.HighlightIndex(this.HighlightedIndex + 1);
        }

        private void HighlightPreviousItem()
        {
            this.HighlightIndex(this.HighlightedIndex - 1);
        }
    }
}
