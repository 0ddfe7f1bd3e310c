namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The spacing a paragraph box takes before and after it: the paragraph's own, or with automatic spacing 14
    /// points, none before the first paragraph of its container.
    /// </summary>
    internal static class ParagraphSpacingsCalculator
    {
        private const float AutomaticSpacing = 14 * 96f / 72f;

        public static void SetActualParagraphSpacing(ParagraphLayoutBox paragraphBox)
        {
            Model.Paragraph paragraph = paragraphBox.AssociatedParagraph;
            bool isFirstInContainer = paragraph.PreviousSibling == null;

            if (paragraph.AutomaticSpacingBefore)
            {
                paragraphBox.ActualSpacingBefore = isFirstInContainer ? 0 : AutomaticSpacing;
            }
            else
            {
                paragraphBox.ActualSpacingBefore = (float)paragraph.SpacingBefore;
            }

            paragraphBox.ActualSpacingAfter = paragraph.AutomaticSpacingAfter ? AutomaticSpacing : (float)paragraph.SpacingAfter;
        }
    }
}
