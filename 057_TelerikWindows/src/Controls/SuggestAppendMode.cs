/*
 * Arrow-key highlight rule for the suggest-append mode, where ItemsCount and -1 are valid
 * highlight positions just outside the list.
 */
namespace Telerik.Windows.Controls
{
    internal class SuggestAppendMode : AppendModeBase
    {
        /// <summary>
        /// With ItemsCount 3, Down from 2 gives 3, which is kept; Down again gives 4, which wraps
        /// to 0. Up from 0 gives -1, which is kept; Up again gives -2, which wraps to 2.
        /// </summary>
        protected override void HighlightIndex(int value)
        {
            if (this.HighlightedIndex != value)
            {
                if (value < this.ItemsCount && value >= 0)
                {
                    this.HighlightedIndex = value;
                }
                else if (value == this.ItemsCount)
                {
                    this.HighlightedIndex = this.ItemsCount;
                }
                else if (value > this.ItemsCount)
                {
                    this.HighlightedIndex = 0;
                }
                else if (value == -1)
                {
                    this.HighlightedIndex = value;
                }
                else if (value < -1)
                {
                    this.HighlightedIndex = this.ItemsCount - 1;
                }
            }
        }
    }
}
