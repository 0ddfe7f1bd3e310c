/*
 * Append-only autocomplete mode. The drop-down stays closed while there are matches, and the arrow
 * keys cycle the highlight through the matches, wrapping around at both ends.
 */
using Telerik.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    internal class AppendMode : AppendModeBase
    {
        public override bool ShouldOpenDropDown(bool showNoResults)
        {
            // When there are matches, append mode keeps the drop-down closed. Only the no-match
            // case falls through to the base rule.
            if (this.ItemsCount > 0)
            {
                return false;
            }

            return base.ShouldOpenDropDown(showNoResults);
        }

        /// <summary>
        /// With ItemsCount 3, Down from 2 asks for 3 and lands on 0. Up from 0 asks for -1 and
        /// lands on 2.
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
                else if (value <= -1)
                {
                    this.HighlightedIndex = this.ItemsCount - 1;
                }
            }
        }
    }
}
