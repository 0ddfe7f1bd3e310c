using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// A box that stacks blocks and places floating blocks among them: a section or a table cell.
    /// </summary>
    internal interface IBlockContainerLayoutBox
    {
        IEnumerable<FloatingBlockLayoutBox> GetFloatingBlocks();

        IEnumerable<FloatingBlockLayoutBox> GetFloatingBlocksAffectingLayout(LayoutBox containerBox);

        RectangleF GetFloatingBoxLayoutRect(FloatingBlockLayoutBox floatingBox, ParagraphLayoutBox paragraphBox);

        SizeF CallMeasureOverrideInternal(SizeF availableSize);

        bool IsFragmentationSuspended();

        bool? CanGrowVertically(float desiredHeight);
    }
}
