/*
 * Shows one FindClause in a list box as wrapping text, with the full clause as a tooltip. The
 * clause object is kept in Tag so selection code can get it back.
 */
using System.Windows.Controls;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI
{
    public class SearchExpressionListBoxItem : ListBoxItem
    {
        #region Constructor(s)

        public SearchExpressionListBoxItem(ArtOfTest.Common.FindClause clause)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = clause.Clause;

            // Allow wrapping of long text
            textBlock.TextWrapping = TextWrapping.Wrap;
            
            this.Content = textBlock;
            this.Tag = clause;
            this.ToolTip = clause.Clause;
        }

        #endregion

    }
}
